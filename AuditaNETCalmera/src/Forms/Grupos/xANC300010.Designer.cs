using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace AuditaNETCalmera.Forms.Grupos
{
    partial class xANC300010
    {
        private IContainer components = null;
        internal LabelControl NombreLabelControl;
        internal TextBox NombreTextBox;
        internal LabelControl DocumentosLabelControl;
        internal SimpleButton AceptarSimpleButton;
        internal SimpleButton CancelarSimpleButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.NombreLabelControl = new LabelControl();
            this.NombreTextBox = new TextBox();
            this.DocumentosLabelControl = new LabelControl();
            this.AceptarSimpleButton = new SimpleButton();
            this.CancelarSimpleButton = new SimpleButton();
            this.SuspendLayout();
            // 
            // NombreLabelControl
            // 
            this.NombreLabelControl.Location = new Point(24, 27);
            this.NombreLabelControl.Name = "NombreLabelControl";
            this.NombreLabelControl.Size = new Size(96, 13);
            this.NombreLabelControl.TabIndex = 0;
            this.NombreLabelControl.Text = "Nombre del grupo:";
            // 
            // NombreTextBox
            // 
            this.NombreTextBox.Location = new Point(130, 24);
            this.NombreTextBox.MaxLength = 100;
            this.NombreTextBox.Name = "NombreTextBox";
            this.NombreTextBox.Size = new Size(230, 20);
            this.NombreTextBox.TabIndex = 1;
            // 
            // DocumentosLabelControl
            // 
            this.DocumentosLabelControl.Location = new Point(24, 58);
            this.DocumentosLabelControl.Name = "DocumentosLabelControl";
            this.DocumentosLabelControl.Size = new Size(180, 13);
            this.DocumentosLabelControl.TabIndex = 2;
            this.DocumentosLabelControl.Text = "Documentos que se agregan al grupo:";
            // 
            // AceptarSimpleButton
            // 
            this.AceptarSimpleButton.Location = new Point(113, 92);
            this.AceptarSimpleButton.Name = "AceptarSimpleButton";
            this.AceptarSimpleButton.Size = new Size(75, 23);
            this.AceptarSimpleButton.TabIndex = 3;
            this.AceptarSimpleButton.Text = "Aceptar";
            this.AceptarSimpleButton.Click += new EventHandler(this.AceptarSimpleButton_Click);
            // 
            // CancelarSimpleButton
            // 
            this.CancelarSimpleButton.Location = new Point(202, 92);
            this.CancelarSimpleButton.Name = "CancelarSimpleButton";
            this.CancelarSimpleButton.Size = new Size(75, 23);
            this.CancelarSimpleButton.TabIndex = 4;
            this.CancelarSimpleButton.Text = "Cancelar";
            this.CancelarSimpleButton.Click += new EventHandler(this.CancelarSimpleButton_Click);
            // 
            // xANC300010
            // 
            this.AcceptButton = this.AceptarSimpleButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CancelarSimpleButton;
            this.ClientSize = new Size(390, 135);
            this.Controls.Add(this.NombreLabelControl);
            this.Controls.Add(this.NombreTextBox);
            this.Controls.Add(this.DocumentosLabelControl);
            this.Controls.Add(this.AceptarSimpleButton);
            this.Controls.Add(this.CancelarSimpleButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "xANC300010";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Crear grupo";
            this.Load += new EventHandler(this.xANC300010_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
