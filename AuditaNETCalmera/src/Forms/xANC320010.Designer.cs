using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace AuditaNETCalmera.Forms
{
    partial class xANC320010
    {
        private IContainer components = null;
        internal LabelControl ReportesLabelControl;
        internal ComboBoxEdit ReportesComboBoxEdit;
        internal LabelControl DescripcionLabelControl;
        internal Panel PreguntasPanel;
        internal SimpleButton EjecutarSimpleButton;
        internal SimpleButton VerSQLSimpleButton;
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
            this.ReportesLabelControl = new LabelControl();
            this.ReportesComboBoxEdit = new ComboBoxEdit();
            this.DescripcionLabelControl = new LabelControl();
            this.PreguntasPanel = new Panel();
            this.EjecutarSimpleButton = new SimpleButton();
            this.VerSQLSimpleButton = new SimpleButton();
            this.CerrarSimpleButton = new SimpleButton();
            ((ISupportInitialize)(this.ReportesComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ReportesLabelControl
            // 
            this.ReportesLabelControl.Location = new Point(12, 15);
            this.ReportesLabelControl.Name = "ReportesLabelControl";
            this.ReportesLabelControl.Size = new Size(44, 13);
            this.ReportesLabelControl.TabIndex = 0;
            this.ReportesLabelControl.Text = "Reporte:";
            // 
            // ReportesComboBoxEdit
            // 
            this.ReportesComboBoxEdit.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ReportesComboBoxEdit.Location = new Point(70, 12);
            this.ReportesComboBoxEdit.Name = "ReportesComboBoxEdit";
            this.ReportesComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.ReportesComboBoxEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.ReportesComboBoxEdit.Size = new Size(372, 22);
            this.ReportesComboBoxEdit.TabIndex = 1;
            this.ReportesComboBoxEdit.SelectedIndexChanged += new EventHandler(this.ReportesComboBoxEdit_SelectedIndexChanged);
            // 
            // DescripcionLabelControl
            // 
            this.DescripcionLabelControl.Location = new Point(70, 42);
            this.DescripcionLabelControl.Name = "DescripcionLabelControl";
            this.DescripcionLabelControl.Size = new Size(0, 13);
            this.DescripcionLabelControl.TabIndex = 2;
            // 
            // PreguntasPanel
            // 
            this.PreguntasPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.PreguntasPanel.AutoScroll = true;
            this.PreguntasPanel.BorderStyle = BorderStyle.FixedSingle;
            this.PreguntasPanel.Location = new Point(12, 66);
            this.PreguntasPanel.Name = "PreguntasPanel";
            this.PreguntasPanel.Size = new Size(430, 220);
            this.PreguntasPanel.TabIndex = 3;
            // 
            // EjecutarSimpleButton
            // 
            this.EjecutarSimpleButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.EjecutarSimpleButton.Location = new Point(286, 298);
            this.EjecutarSimpleButton.Name = "EjecutarSimpleButton";
            this.EjecutarSimpleButton.Size = new Size(75, 23);
            this.EjecutarSimpleButton.TabIndex = 4;
            this.EjecutarSimpleButton.Text = "Ejecutar";
            this.EjecutarSimpleButton.Click += new EventHandler(this.EjecutarSimpleButton_Click);
            // 
            // VerSQLSimpleButton
            // 
            this.VerSQLSimpleButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.VerSQLSimpleButton.Location = new Point(12, 298);
            this.VerSQLSimpleButton.Name = "VerSQLSimpleButton";
            this.VerSQLSimpleButton.Size = new Size(75, 23);
            this.VerSQLSimpleButton.TabIndex = 6;
            this.VerSQLSimpleButton.Text = "Ver SQL";
            this.VerSQLSimpleButton.Visible = false;
            this.VerSQLSimpleButton.Click += new EventHandler(this.VerSQLSimpleButton_Click);
            // 
            // CerrarSimpleButton
            // 
            this.CerrarSimpleButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.CerrarSimpleButton.Location = new Point(367, 298);
            this.CerrarSimpleButton.Name = "CerrarSimpleButton";
            this.CerrarSimpleButton.Size = new Size(75, 23);
            this.CerrarSimpleButton.TabIndex = 5;
            this.CerrarSimpleButton.Text = "Cerrar";
            this.CerrarSimpleButton.Click += new EventHandler(this.CerrarSimpleButton_Click);
            // 
            // xANC320010
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CerrarSimpleButton;
            this.ClientSize = new Size(454, 333);
            this.Controls.Add(this.ReportesLabelControl);
            this.Controls.Add(this.ReportesComboBoxEdit);
            this.Controls.Add(this.DescripcionLabelControl);
            this.Controls.Add(this.PreguntasPanel);
            this.Controls.Add(this.EjecutarSimpleButton);
            this.Controls.Add(this.VerSQLSimpleButton);
            this.Controls.Add(this.CerrarSimpleButton);
            this.MinimizeBox = false;
            this.Name = "xANC320010";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Reportes";
            this.Load += new EventHandler(this.xANC320010_Load);
            ((ISupportInitialize)(this.ReportesComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
