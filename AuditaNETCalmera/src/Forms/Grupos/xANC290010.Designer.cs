using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace AuditaNETCalmera.Forms.Grupos
{
    partial class xANC290010
    {
        private IContainer components = null;
        internal LabelControl GruposLabelControl;
        internal ListBox GruposListBox;
        internal LabelControl DocumentosLabelControl;
        internal GridControl DocumentosGridControl;
        internal GridView DocumentosGridView;
        internal GridColumn UUIDGridColumn;
        internal GridColumn SerieGridColumn;
        internal GridColumn FolioGridColumn;
        internal GridColumn OrigenGridColumn;
        internal GridColumn RFCEmisorGridColumn;
        internal GridColumn TotalGridColumn;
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
            this.GruposLabelControl = new LabelControl();
            this.GruposListBox = new ListBox();
            this.DocumentosLabelControl = new LabelControl();
            this.DocumentosGridControl = new GridControl();
            this.DocumentosGridView = new GridView();
            this.UUIDGridColumn = new GridColumn();
            this.SerieGridColumn = new GridColumn();
            this.FolioGridColumn = new GridColumn();
            this.OrigenGridColumn = new GridColumn();
            this.RFCEmisorGridColumn = new GridColumn();
            this.TotalGridColumn = new GridColumn();
            this.CerrarSimpleButton = new SimpleButton();
            ((ISupportInitialize)(this.DocumentosGridControl)).BeginInit();
            ((ISupportInitialize)(this.DocumentosGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // GruposLabelControl
            // 
            this.GruposLabelControl.Location = new Point(12, 12);
            this.GruposLabelControl.Name = "GruposLabelControl";
            this.GruposLabelControl.Size = new Size(38, 13);
            this.GruposLabelControl.TabIndex = 0;
            this.GruposLabelControl.Text = "Grupos:";
            // 
            // GruposListBox
            // 
            this.GruposListBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)));
            this.GruposListBox.IntegralHeight = false;
            this.GruposListBox.Location = new Point(12, 31);
            this.GruposListBox.Name = "GruposListBox";
            this.GruposListBox.Size = new Size(260, 378);
            this.GruposListBox.TabIndex = 1;
            this.GruposListBox.SelectedIndexChanged += new EventHandler(this.GruposListBox_SelectedIndexChanged);
            // 
            // DocumentosLabelControl
            // 
            this.DocumentosLabelControl.Location = new Point(284, 12);
            this.DocumentosLabelControl.Name = "DocumentosLabelControl";
            this.DocumentosLabelControl.Size = new Size(118, 13);
            this.DocumentosLabelControl.TabIndex = 2;
            this.DocumentosLabelControl.Text = "Documentos del grupo:";
            // 
            // DocumentosGridControl
            // 
            this.DocumentosGridControl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.DocumentosGridControl.Location = new Point(284, 31);
            this.DocumentosGridControl.MainView = this.DocumentosGridView;
            this.DocumentosGridControl.Name = "DocumentosGridControl";
            this.DocumentosGridControl.Size = new Size(588, 378);
            this.DocumentosGridControl.TabIndex = 3;
            // 
            // DocumentosGridView
            // 
            this.DocumentosGridView.Columns.AddRange(new GridColumn[] {
                this.UUIDGridColumn,
                this.SerieGridColumn,
                this.FolioGridColumn,
                this.OrigenGridColumn,
                this.RFCEmisorGridColumn,
                this.TotalGridColumn});
            this.DocumentosGridView.GridControl = this.DocumentosGridControl;
            this.DocumentosGridView.Name = "DocumentosGridView";
            this.DocumentosGridView.OptionsBehavior.Editable = false;
            this.DocumentosGridView.OptionsView.ColumnAutoWidth = false;
            // 
            // UUIDGridColumn
            // 
            this.UUIDGridColumn.Caption = "UUID";
            this.UUIDGridColumn.FieldName = "UUID";
            this.UUIDGridColumn.Name = "UUIDGridColumn";
            this.UUIDGridColumn.Visible = true;
            this.UUIDGridColumn.VisibleIndex = 0;
            this.UUIDGridColumn.Width = 230;
            // 
            // SerieGridColumn
            // 
            this.SerieGridColumn.Caption = "Serie";
            this.SerieGridColumn.FieldName = "Serie";
            this.SerieGridColumn.Name = "SerieGridColumn";
            this.SerieGridColumn.Visible = true;
            this.SerieGridColumn.VisibleIndex = 1;
            this.SerieGridColumn.Width = 50;
            // 
            // FolioGridColumn
            // 
            this.FolioGridColumn.Caption = "Folio";
            this.FolioGridColumn.FieldName = "Folio";
            this.FolioGridColumn.Name = "FolioGridColumn";
            this.FolioGridColumn.Visible = true;
            this.FolioGridColumn.VisibleIndex = 2;
            this.FolioGridColumn.Width = 60;
            // 
            // OrigenGridColumn
            // 
            this.OrigenGridColumn.Caption = "Origen";
            this.OrigenGridColumn.FieldName = "Origen";
            this.OrigenGridColumn.Name = "OrigenGridColumn";
            this.OrigenGridColumn.Visible = true;
            this.OrigenGridColumn.VisibleIndex = 3;
            this.OrigenGridColumn.Width = 70;
            // 
            // RFCEmisorGridColumn
            // 
            this.RFCEmisorGridColumn.Caption = "RFC Emisor";
            this.RFCEmisorGridColumn.FieldName = "RFCEmisor";
            this.RFCEmisorGridColumn.Name = "RFCEmisorGridColumn";
            this.RFCEmisorGridColumn.Visible = true;
            this.RFCEmisorGridColumn.VisibleIndex = 4;
            this.RFCEmisorGridColumn.Width = 100;
            // 
            // TotalGridColumn
            // 
            this.TotalGridColumn.Caption = "Total";
            this.TotalGridColumn.DisplayFormat.FormatString = "n2";
            this.TotalGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.TotalGridColumn.FieldName = "Total";
            this.TotalGridColumn.Name = "TotalGridColumn";
            this.TotalGridColumn.Visible = true;
            this.TotalGridColumn.VisibleIndex = 5;
            this.TotalGridColumn.Width = 75;
            // 
            // CerrarSimpleButton
            // 
            this.CerrarSimpleButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.CerrarSimpleButton.Location = new Point(797, 421);
            this.CerrarSimpleButton.Name = "CerrarSimpleButton";
            this.CerrarSimpleButton.Size = new Size(75, 23);
            this.CerrarSimpleButton.TabIndex = 4;
            this.CerrarSimpleButton.Text = "Cerrar";
            this.CerrarSimpleButton.Click += new EventHandler(this.CerrarSimpleButton_Click);
            // 
            // xANC290010
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CerrarSimpleButton;
            this.ClientSize = new Size(884, 456);
            this.Controls.Add(this.GruposLabelControl);
            this.Controls.Add(this.GruposListBox);
            this.Controls.Add(this.DocumentosLabelControl);
            this.Controls.Add(this.DocumentosGridControl);
            this.Controls.Add(this.CerrarSimpleButton);
            this.MinimizeBox = false;
            this.Name = "xANC290010";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Grupos de documentos";
            this.Load += new EventHandler(this.xANC290010_Load);
            ((ISupportInitialize)(this.DocumentosGridControl)).EndInit();
            ((ISupportInitialize)(this.DocumentosGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
