using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace AuditaNETCalmera.Forms
{
    partial class XANC720010
    {
        private IContainer components = null;
        internal LabelControl AnioLabelControl;
        internal NumericUpDown AnioNumericUpDown;
        internal LabelControl FrecuenciaLabelControl;
        internal ComboBoxEdit FrecuenciaComboBoxEdit;
        internal SimpleButton GenerarSimpleButton;
        internal SimpleButton ReemplazarSimpleButton;
        internal DataGridView PeriodosDataGridView;
        internal DataGridViewTextBoxColumn FrecuenciaColumn;
        internal DataGridViewTextBoxColumn PeriodoColumn;
        internal DataGridViewTextBoxColumn FrecPecColumn;
        internal DataGridViewTextBoxColumn MesColumn;
        internal DataGridViewTextBoxColumn FechaInicioColumn;
        internal DataGridViewTextBoxColumn FechaFinalColumn;
        internal DataGridViewTextBoxColumn FechaColumn;
        internal LabelControl FrecPecLabelControl;
        internal TextBox FrecPecTextBox;
        internal LabelControl FechaLabelControl;
        internal DateTimePicker FechaDateTimePicker;
        internal LabelControl FechaInicioLabelControl;
        internal DateTimePicker FechaInicioDateTimePicker;
        internal LabelControl FechaFinalLabelControl;
        internal DateTimePicker FechaFinalDateTimePicker;
        internal SimpleButton EditarSimpleButton;
        internal SimpleButton EliminarSimpleButton;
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
            DataGridViewCellStyle l_FechaInicioStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle l_FechaFinalStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle l_FechaStyle = new DataGridViewCellStyle();
            this.AnioLabelControl = new LabelControl();
            this.AnioNumericUpDown = new NumericUpDown();
            this.FrecuenciaLabelControl = new LabelControl();
            this.FrecuenciaComboBoxEdit = new ComboBoxEdit();
            this.GenerarSimpleButton = new SimpleButton();
            this.ReemplazarSimpleButton = new SimpleButton();
            this.PeriodosDataGridView = new DataGridView();
            this.FrecuenciaColumn = new DataGridViewTextBoxColumn();
            this.PeriodoColumn = new DataGridViewTextBoxColumn();
            this.FrecPecColumn = new DataGridViewTextBoxColumn();
            this.MesColumn = new DataGridViewTextBoxColumn();
            this.FechaInicioColumn = new DataGridViewTextBoxColumn();
            this.FechaFinalColumn = new DataGridViewTextBoxColumn();
            this.FechaColumn = new DataGridViewTextBoxColumn();
            this.FrecPecLabelControl = new LabelControl();
            this.FrecPecTextBox = new TextBox();
            this.FechaLabelControl = new LabelControl();
            this.FechaDateTimePicker = new DateTimePicker();
            this.FechaInicioLabelControl = new LabelControl();
            this.FechaInicioDateTimePicker = new DateTimePicker();
            this.FechaFinalLabelControl = new LabelControl();
            this.FechaFinalDateTimePicker = new DateTimePicker();
            this.EditarSimpleButton = new SimpleButton();
            this.EliminarSimpleButton = new SimpleButton();
            this.CerrarSimpleButton = new SimpleButton();
            ((ISupportInitialize)(this.AnioNumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.FrecuenciaComboBoxEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.PeriodosDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // AnioLabelControl
            // 
            this.AnioLabelControl.Location = new Point(12, 17);
            this.AnioLabelControl.Name = "AnioLabelControl";
            this.AnioLabelControl.Size = new Size(23, 13);
            this.AnioLabelControl.TabIndex = 0;
            this.AnioLabelControl.Text = "Año:";
            // 
            // AnioNumericUpDown
            // 
            this.AnioNumericUpDown.Location = new Point(45, 14);
            this.AnioNumericUpDown.Maximum = new decimal(new int[] { 2100, 0, 0, 0 });
            this.AnioNumericUpDown.Minimum = new decimal(new int[] { 1900, 0, 0, 0 });
            this.AnioNumericUpDown.Name = "AnioNumericUpDown";
            this.AnioNumericUpDown.Size = new Size(70, 20);
            this.AnioNumericUpDown.TabIndex = 1;
            this.AnioNumericUpDown.Value = new decimal(new int[] { 2000, 0, 0, 0 });
            this.AnioNumericUpDown.ValueChanged += new EventHandler(this.AnioNumericUpDown_ValueChanged);
            // 
            // FrecuenciaLabelControl
            // 
            this.FrecuenciaLabelControl.Location = new Point(135, 17);
            this.FrecuenciaLabelControl.Name = "FrecuenciaLabelControl";
            this.FrecuenciaLabelControl.Size = new Size(58, 13);
            this.FrecuenciaLabelControl.TabIndex = 2;
            this.FrecuenciaLabelControl.Text = "Frecuencia:";
            // 
            // FrecuenciaComboBoxEdit
            // 
            this.FrecuenciaComboBoxEdit.Location = new Point(200, 13);
            this.FrecuenciaComboBoxEdit.Name = "FrecuenciaComboBoxEdit";
            this.FrecuenciaComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.FrecuenciaComboBoxEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.FrecuenciaComboBoxEdit.Size = new Size(120, 22);
            this.FrecuenciaComboBoxEdit.TabIndex = 3;
            // 
            // GenerarSimpleButton
            // 
            this.GenerarSimpleButton.Location = new Point(340, 12);
            this.GenerarSimpleButton.Name = "GenerarSimpleButton";
            this.GenerarSimpleButton.Size = new Size(90, 23);
            this.GenerarSimpleButton.TabIndex = 4;
            this.GenerarSimpleButton.Text = "Generar";
            this.GenerarSimpleButton.Click += new EventHandler(this.GenerarSimpleButton_Click);
            // 
            // ReemplazarSimpleButton
            // 
            this.ReemplazarSimpleButton.Location = new Point(440, 12);
            this.ReemplazarSimpleButton.Name = "ReemplazarSimpleButton";
            this.ReemplazarSimpleButton.Size = new Size(110, 23);
            this.ReemplazarSimpleButton.TabIndex = 5;
            this.ReemplazarSimpleButton.Text = "Reemplazar año";
            this.ReemplazarSimpleButton.Click += new EventHandler(this.ReemplazarSimpleButton_Click);
            // 
            // PeriodosDataGridView
            // 
            this.PeriodosDataGridView.AllowUserToAddRows = false;
            this.PeriodosDataGridView.AllowUserToDeleteRows = false;
            this.PeriodosDataGridView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.PeriodosDataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.FrecuenciaColumn,
                this.PeriodoColumn,
                this.FrecPecColumn,
                this.MesColumn,
                this.FechaInicioColumn,
                this.FechaFinalColumn,
                this.FechaColumn});
            this.PeriodosDataGridView.Location = new Point(12, 48);
            this.PeriodosDataGridView.MultiSelect = false;
            this.PeriodosDataGridView.Name = "PeriodosDataGridView";
            this.PeriodosDataGridView.ReadOnly = true;
            this.PeriodosDataGridView.RowHeadersVisible = false;
            this.PeriodosDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.PeriodosDataGridView.Size = new Size(736, 300);
            this.PeriodosDataGridView.TabIndex = 6;
            this.PeriodosDataGridView.SelectionChanged += new EventHandler(this.PeriodosDataGridView_SelectionChanged);
            // 
            // FrecuenciaColumn
            // 
            this.FrecuenciaColumn.HeaderText = "Frecuencia";
            this.FrecuenciaColumn.Name = "FrecuenciaColumn";
            this.FrecuenciaColumn.Width = 90;
            // 
            // PeriodoColumn
            // 
            this.PeriodoColumn.HeaderText = "Periodo";
            this.PeriodoColumn.Name = "PeriodoColumn";
            this.PeriodoColumn.Width = 60;
            // 
            // FrecPecColumn
            // 
            this.FrecPecColumn.HeaderText = "Frecuencia-periodo";
            this.FrecPecColumn.Name = "FrecPecColumn";
            this.FrecPecColumn.Width = 140;
            // 
            // MesColumn
            // 
            this.MesColumn.HeaderText = "Mes";
            this.MesColumn.Name = "MesColumn";
            this.MesColumn.Width = 90;
            // 
            // FechaInicioColumn
            // 
            l_FechaInicioStyle.Format = "d";
            this.FechaInicioColumn.DefaultCellStyle = l_FechaInicioStyle;
            this.FechaInicioColumn.HeaderText = "Inicio";
            this.FechaInicioColumn.Name = "FechaInicioColumn";
            this.FechaInicioColumn.Width = 110;
            // 
            // FechaFinalColumn
            // 
            l_FechaFinalStyle.Format = "d";
            this.FechaFinalColumn.DefaultCellStyle = l_FechaFinalStyle;
            this.FechaFinalColumn.HeaderText = "Final";
            this.FechaFinalColumn.Name = "FechaFinalColumn";
            this.FechaFinalColumn.Width = 110;
            // 
            // FechaColumn
            // 
            l_FechaStyle.Format = "d";
            this.FechaColumn.DefaultCellStyle = l_FechaStyle;
            this.FechaColumn.HeaderText = "Fecha";
            this.FechaColumn.Name = "FechaColumn";
            this.FechaColumn.Width = 110;
            // 
            // FrecPecLabelControl
            // 
            this.FrecPecLabelControl.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.FrecPecLabelControl.Location = new Point(12, 365);
            this.FrecPecLabelControl.Name = "FrecPecLabelControl";
            this.FrecPecLabelControl.Size = new Size(98, 13);
            this.FrecPecLabelControl.TabIndex = 7;
            this.FrecPecLabelControl.Text = "Frecuencia-periodo:";
            // 
            // FrecPecTextBox
            // 
            this.FrecPecTextBox.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.FrecPecTextBox.Location = new Point(120, 362);
            this.FrecPecTextBox.MaxLength = 100;
            this.FrecPecTextBox.Name = "FrecPecTextBox";
            this.FrecPecTextBox.Size = new Size(150, 20);
            this.FrecPecTextBox.TabIndex = 8;
            // 
            // FechaLabelControl
            // 
            this.FechaLabelControl.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.FechaLabelControl.Location = new Point(290, 365);
            this.FechaLabelControl.Name = "FechaLabelControl";
            this.FechaLabelControl.Size = new Size(33, 13);
            this.FechaLabelControl.TabIndex = 9;
            this.FechaLabelControl.Text = "Fecha:";
            // 
            // FechaDateTimePicker
            // 
            this.FechaDateTimePicker.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.FechaDateTimePicker.Format = DateTimePickerFormat.Short;
            this.FechaDateTimePicker.Location = new Point(340, 362);
            this.FechaDateTimePicker.Name = "FechaDateTimePicker";
            this.FechaDateTimePicker.Size = new Size(110, 20);
            this.FechaDateTimePicker.TabIndex = 10;
            // 
            // FechaInicioLabelControl
            // 
            this.FechaInicioLabelControl.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.FechaInicioLabelControl.Location = new Point(12, 395);
            this.FechaInicioLabelControl.Name = "FechaInicioLabelControl";
            this.FechaInicioLabelControl.Size = new Size(30, 13);
            this.FechaInicioLabelControl.TabIndex = 11;
            this.FechaInicioLabelControl.Text = "Inicio:";
            // 
            // FechaInicioDateTimePicker
            // 
            this.FechaInicioDateTimePicker.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.FechaInicioDateTimePicker.Format = DateTimePickerFormat.Short;
            this.FechaInicioDateTimePicker.Location = new Point(120, 392);
            this.FechaInicioDateTimePicker.Name = "FechaInicioDateTimePicker";
            this.FechaInicioDateTimePicker.Size = new Size(110, 20);
            this.FechaInicioDateTimePicker.TabIndex = 12;
            // 
            // FechaFinalLabelControl
            // 
            this.FechaFinalLabelControl.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.FechaFinalLabelControl.Location = new Point(290, 395);
            this.FechaFinalLabelControl.Name = "FechaFinalLabelControl";
            this.FechaFinalLabelControl.Size = new Size(29, 13);
            this.FechaFinalLabelControl.TabIndex = 13;
            this.FechaFinalLabelControl.Text = "Final:";
            // 
            // FechaFinalDateTimePicker
            // 
            this.FechaFinalDateTimePicker.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.FechaFinalDateTimePicker.Format = DateTimePickerFormat.Short;
            this.FechaFinalDateTimePicker.Location = new Point(340, 392);
            this.FechaFinalDateTimePicker.Name = "FechaFinalDateTimePicker";
            this.FechaFinalDateTimePicker.Size = new Size(110, 20);
            this.FechaFinalDateTimePicker.TabIndex = 14;
            // 
            // EditarSimpleButton
            // 
            this.EditarSimpleButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.EditarSimpleButton.Location = new Point(12, 430);
            this.EditarSimpleButton.Name = "EditarSimpleButton";
            this.EditarSimpleButton.Size = new Size(75, 23);
            this.EditarSimpleButton.TabIndex = 15;
            this.EditarSimpleButton.Text = "Editar";
            this.EditarSimpleButton.Click += new EventHandler(this.EditarSimpleButton_Click);
            // 
            // EliminarSimpleButton
            // 
            this.EliminarSimpleButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.EliminarSimpleButton.Location = new Point(97, 430);
            this.EliminarSimpleButton.Name = "EliminarSimpleButton";
            this.EliminarSimpleButton.Size = new Size(75, 23);
            this.EliminarSimpleButton.TabIndex = 16;
            this.EliminarSimpleButton.Text = "Eliminar";
            this.EliminarSimpleButton.Click += new EventHandler(this.EliminarSimpleButton_Click);
            // 
            // CerrarSimpleButton
            // 
            this.CerrarSimpleButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.CerrarSimpleButton.Location = new Point(673, 430);
            this.CerrarSimpleButton.Name = "CerrarSimpleButton";
            this.CerrarSimpleButton.Size = new Size(75, 23);
            this.CerrarSimpleButton.TabIndex = 17;
            this.CerrarSimpleButton.Text = "Cerrar";
            this.CerrarSimpleButton.Click += new EventHandler(this.CerrarSimpleButton_Click);
            // 
            // XANC720010
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CerrarSimpleButton;
            this.ClientSize = new Size(760, 465);
            this.Controls.Add(this.AnioLabelControl);
            this.Controls.Add(this.AnioNumericUpDown);
            this.Controls.Add(this.FrecuenciaLabelControl);
            this.Controls.Add(this.FrecuenciaComboBoxEdit);
            this.Controls.Add(this.GenerarSimpleButton);
            this.Controls.Add(this.ReemplazarSimpleButton);
            this.Controls.Add(this.PeriodosDataGridView);
            this.Controls.Add(this.FrecPecLabelControl);
            this.Controls.Add(this.FrecPecTextBox);
            this.Controls.Add(this.FechaLabelControl);
            this.Controls.Add(this.FechaDateTimePicker);
            this.Controls.Add(this.FechaInicioLabelControl);
            this.Controls.Add(this.FechaInicioDateTimePicker);
            this.Controls.Add(this.FechaFinalLabelControl);
            this.Controls.Add(this.FechaFinalDateTimePicker);
            this.Controls.Add(this.EditarSimpleButton);
            this.Controls.Add(this.EliminarSimpleButton);
            this.Controls.Add(this.CerrarSimpleButton);
            this.Name = "XANC720010";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Calendario de periodos de la empresa";
            this.Load += new EventHandler(this.XANC720010_Load);
            ((ISupportInitialize)(this.AnioNumericUpDown)).EndInit();
            ((ISupportInitialize)(this.FrecuenciaComboBoxEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.PeriodosDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
