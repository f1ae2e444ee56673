using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace AuditaNETCalmera.Forms
{
    partial class xANC140010
    {
        private IContainer components = null;
        internal LabelControl AgrupacionLabelControl;
        internal ComboBox AgrupacionComboBox;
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
            this.AgrupacionLabelControl = new LabelControl();
            this.AgrupacionComboBox = new ComboBox();
            this.AceptarSimpleButton = new SimpleButton();
            this.CancelarSimpleButton = new SimpleButton();
            this.SuspendLayout();
            // 
            // AgrupacionLabelControl
            // 
            this.AgrupacionLabelControl.Location = new Point(24, 31);
            this.AgrupacionLabelControl.Name = "AgrupacionLabelControl";
            this.AgrupacionLabelControl.Size = new Size(61, 13);
            this.AgrupacionLabelControl.TabIndex = 0;
            this.AgrupacionLabelControl.Text = "Agrupación:";
            // 
            // AgrupacionComboBox
            // 
            this.AgrupacionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.AgrupacionComboBox.Location = new Point(100, 28);
            this.AgrupacionComboBox.Name = "AgrupacionComboBox";
            this.AgrupacionComboBox.Size = new Size(240, 21);
            this.AgrupacionComboBox.TabIndex = 1;
            // 
            // AceptarSimpleButton
            // 
            this.AceptarSimpleButton.Location = new Point(103, 80);
            this.AceptarSimpleButton.Name = "AceptarSimpleButton";
            this.AceptarSimpleButton.Size = new Size(75, 23);
            this.AceptarSimpleButton.TabIndex = 2;
            this.AceptarSimpleButton.Text = "Aceptar";
            this.AceptarSimpleButton.Click += new EventHandler(this.AceptarSimpleButton_Click);
            // 
            // CancelarSimpleButton
            // 
            this.CancelarSimpleButton.Location = new Point(192, 80);
            this.CancelarSimpleButton.Name = "CancelarSimpleButton";
            this.CancelarSimpleButton.Size = new Size(75, 23);
            this.CancelarSimpleButton.TabIndex = 3;
            this.CancelarSimpleButton.Text = "Cancelar";
            this.CancelarSimpleButton.Click += new EventHandler(this.CancelarSimpleButton_Click);
            // 
            // xANC140010
            // 
            this.AcceptButton = this.AceptarSimpleButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CancelarSimpleButton;
            this.ClientSize = new Size(370, 125);
            this.Controls.Add(this.AgrupacionLabelControl);
            this.Controls.Add(this.AgrupacionComboBox);
            this.Controls.Add(this.AceptarSimpleButton);
            this.Controls.Add(this.CancelarSimpleButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "xANC140010";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Asignar agrupación";
            this.Load += new EventHandler(this.xANC140010_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
