using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace AuditaNETCalmera.Forms
{
    partial class xANV100010
    {
        private IContainer components = null;
        internal TextBox XMLTextBox;
        internal SimpleButton CerrarSimpleButton;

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
            this.XMLTextBox = new TextBox();
            this.CerrarSimpleButton = new SimpleButton();
            this.SuspendLayout();
            // 
            // XMLTextBox
            // 
            this.XMLTextBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.XMLTextBox.BackColor = SystemColors.Window;
            this.XMLTextBox.Font = new Font("Courier New", 9F);
            this.XMLTextBox.Location = new Point(12, 12);
            this.XMLTextBox.Multiline = true;
            this.XMLTextBox.Name = "XMLTextBox";
            this.XMLTextBox.ReadOnly = true;
            this.XMLTextBox.ScrollBars = ScrollBars.Both;
            this.XMLTextBox.Size = new Size(760, 497);
            this.XMLTextBox.TabIndex = 0;
            this.XMLTextBox.WordWrap = false;
            // 
            // CerrarSimpleButton
            // 
            this.CerrarSimpleButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.CerrarSimpleButton.Location = new Point(697, 521);
            this.CerrarSimpleButton.Name = "CerrarSimpleButton";
            this.CerrarSimpleButton.Size = new Size(75, 23);
            this.CerrarSimpleButton.TabIndex = 1;
            this.CerrarSimpleButton.Text = "Cerrar";
            this.CerrarSimpleButton.Click += new EventHandler(this.CerrarSimpleButton_Click);
            // 
            // xANV100010
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CerrarSimpleButton;
            this.ClientSize = new Size(784, 556);
            this.Controls.Add(this.XMLTextBox);
            this.Controls.Add(this.CerrarSimpleButton);
            this.MinimizeBox = false;
            this.Name = "xANV100010";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "XML del comprobante";
            this.Load += new EventHandler(this.xANV100010_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
