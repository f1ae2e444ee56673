/*
 * A month-and-year picker applies one period to every record in a caller-supplied list, saves each
 * record, and logs each save that reports success. The caller sets gMaestraInfoList, gMaestraBal
 * and CurrentSatellite before showing the form. Load prefills the two editors from the first
 * record. Accept validates through FormIsValid, which throws instead of returning false, then
 * writes, saves and logs record by record. The flags bStart and bEnableEvents guard both handlers
 * against running again while they are busy, and each handler's finally block sets them back to
 * true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer;
using AuditaNETCoreCalmera.EntityObjects;

namespace AuditaNETCalmera.Forms
{
    /// <summary>
    /// Dialog built on eBookGeneralRibbonForm; InitializeComponent sets up the inherited ribbon,
    /// client panel and image collection along with the month and year editors.
    /// </summary>
    public class xANC150010 : eBookGeneralRibbonForm
    {
        internal SimpleButton CancelSimpleButton;
        internal SimpleButton AceptSimpleButton;
        internal ComboBoxEdit MonthComboBoxEdit;
        internal LabelControl MesLabelControl;
        internal LabelControl AnioLabelControl;
        internal SpinEdit AnioSpinEdit;
        private IContainer components = null;

        public xANC150010()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The records are changed in place, so a caller holding the same list sees the new Mes and
        /// Año after the dialog closes, even if a later save failed.
        /// </summary>
        public List<CLS_gMaestraInfo> gMaestraInfoList { get; set; }
        /// <summary>
        /// Must be set before Accept is clicked; if it is null, the Save call throws, and the catch
        /// shows the message instead of closing.
        /// </summary>
        public CLS_gMaestraBAL gMaestraBal { get; set; }
        /// <summary>
        /// Chooses which log a successful save is written to; only SatelliteType.AuditaNET selects
        /// the SAT log.
        /// </summary>
        public SatelliteType CurrentSatellite { get; set; }

        #region Eventos de la forma

        /// <summary>
        /// Throws with a user message for the first failed rule and focuses the empty editor when
        /// there is one.
        /// </summary>
        bool FormIsValid()
        {
            // Empty is checked before any conversion, so Convert.ToInt32 on the year below only
            // sees a value the spin edit holds.
            if (String.IsNullOrEmpty(Convert.ToString(MonthComboBoxEdit.EditValue)))
            {
                MonthComboBoxEdit.Focus();
                throw new Exception("Debe establecer un mes.");
            }
            if (String.IsNullOrEmpty(Convert.ToString(AnioSpinEdit.EditValue)))
            {
                AnioSpinEdit.Focus();
                throw new Exception("Debe establecer un año");
            }
            // The spin edit starts at 0, so a year left untouched is stopped here rather than
            // saved.
            if (Convert.ToInt32(AnioSpinEdit.EditValue) < 2011)
            {
                // Unlike the two empty checks, this rule does not move focus. For example, 2010
                // stops here and 2011 passes.
                throw new Exception("Debeestablecer un año igual o superior al 2011");
            }
            return true;
        }

        private void xANC150010_Load(object sender, EventArgs e)
        {
            // bStart makes the prefill run once per load pass.
            if (bStart)
            {
                bStart = !bStart;
                if (bEnableEvents)
                {
                    bEnableEvents = !bEnableEvents;

                    {
                        try
                        {
                            // The ribbon's static item shows the form's Name, which
                            // InitializeComponent sets to "xANC150010".
                            FormNameBarStaticItem.Caption = this.Name;

                            // Only the first record prefills month and year, even when the
                            // selection holds records with different periods.
                            if (this.gMaestraInfoList != null && this.gMaestraInfoList.Count > 0)
                            {
                                MonthComboBoxEdit.SelectedItem = this.gMaestraInfoList[0].Mes;
                                // Año goes into the spin edit as stored, so a record with a year
                                // below 2011 is shown but then rejected on Accept.
                                AnioSpinEdit.EditValue = this.gMaestraInfoList[0].Año;

                            }

                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        finally
                        {
                            // Both flags go back to true even after an exception, so a later Load
                            // pass can prefill again.
                            bStart = true;
                            bEnableEvents = true;
                        }
                    }

                }
            }

        }
        /// <summary>
        /// Closes without touching any record; nothing in the list has changed at this point.
        /// </summary>
        private void CancelSimpleButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Exits when bEnableEvents is false, which blocks a second click while a save is running;
        /// the finally block turns it back on.
        /// </summary>
        private void AceptSimpleButton_Click(object sender, EventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = !bEnableEvents;
                // The finally block restores the default cursor whether the loop ends normally or
                // by exception.
                Cursor = Cursors.WaitCursor;
                try
                {
                    // FormIsValid never returns false; it throws, and the catch below shows the
                    // message, so the loop never starts on invalid input.
                    if (FormIsValid())
                    {
                        if (this.gMaestraInfoList != null && this.gMaestraInfoList.Count > 0)
                        {
                            // Each record is saved on its own. If a save throws partway, the
                            // records before it stay changed and the form stays open with the
                            // message shown.
                            foreach (var info in this.gMaestraInfoList)
                            {
                                // Mes is stored as the Spanish month name shown in the combo box,
                                // not as a month number.
                                info.Mes = MonthComboBoxEdit.SelectedItem.ToString();
                                // The spin edit holds a decimal; Convert.ToInt32 turns it into the
                                // record's integer year.
                                info.Año = Convert.ToInt32(AnioSpinEdit.EditValue);
                                // Both optional arguments are passed as null; only the returned
                                // integer is used, and only to decide whether to log.
                                var result = this.gMaestraBal.Save(info, null, null);
                                // Only a positive result from Save is logged; a zero or negative
                                // result skips the log and the loop goes on.
                                if (result > 0)
                                {
                                    // AuditaNET records go to the SAT log; every other satellite
                                    // goes to the general log. The file name is Serie followed by
                                    // Folio plus ".xml", e.g. "A" and "123" give "A123.xml".
                                    if (this.CurrentSatellite == SatelliteType.AuditaNET)
                                        CLS_Bitacora_BAL.pushBitacoraSAT(
                                            "Cambiar de mes o año",
                                            string.Format("{0}{1}.xml", info.Serie, info.Folio),
                                            string.Format("ID: {0},  Archivo {1} ", info.ID, string.Format("{0}{1}.xml", info.Serie, info.Folio)),
                                            0, "Actualizado OK", info.Origen, "");
                                    else
                                        CLS_BitacoraBAL.PushBitacora(
                                            "Cambiar de mes o año",
                                            string.Format("{0}{1}.xml", info.Serie, info.Folio),
                                            string.Format("ID: {0},  Archivo {1} ", info.ID, string.Format("{0}{1}.xml", info.Serie, info.Folio)),
                                            0, "Actualizado OK", info.Origen, "");
                                }
                            }
                            // Closes only when the list had records; with a null or empty list the
                            // dialog stays open after a click.
                            this.Close();
                        }
                    }

                }

                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                finally
                {
                    // Re-enabled on every path, including after a validation message, so the user
                    // can correct the input and click again.
                    bEnableEvents = true;
                    Cursor = Cursors.Default;
                }
            }
        }
        #endregion

        /// <summary>
        /// Releases the designer's component container, if one was created, before the base form
        /// disposes the inherited ribbon parts.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The month list holds the twelve Spanish month names in calendar order,
        /// and the year spin edit starts at 0 with whole-number display and mask.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(xANC150010));
            this.CancelSimpleButton = new SimpleButton();
            this.AceptSimpleButton = new SimpleButton();
            this.MonthComboBoxEdit = new ComboBoxEdit();
            this.MesLabelControl = new LabelControl();
            this.AnioLabelControl = new LabelControl();
            this.AnioSpinEdit = new SpinEdit();
            ((ISupportInitialize)(this.RibbonControl)).BeginInit();
            ((ISupportInitialize)(this.ClientPanel)).BeginInit();
            this.ClientPanel.SuspendLayout();
            ((ISupportInitialize)(this.GeneralSmallImageCollection)).BeginInit();
            ((ISupportInitialize)(this.RepositoryItemProgressBar1)).BeginInit();
            ((ISupportInitialize)(this.MonthComboBoxEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.AnioSpinEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.RibbonControl.ApplicationButtonImageOptions.Image = ((Image)(resources.GetObject("RibbonControl.ApplicationButtonImageOptions.Image")));
            this.RibbonControl.ExpandCollapseItem.Id = 0;
            this.RibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.RibbonControl.SearchEditItem.EditWidth = 150;
            this.RibbonControl.SearchEditItem.Id = -5000;
            this.RibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.RibbonControl.Size = new Size(469, 61);
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.CancelSimpleButton);
            this.ClientPanel.Controls.Add(this.AceptSimpleButton);
            this.ClientPanel.Controls.Add(this.MonthComboBoxEdit);
            this.ClientPanel.Controls.Add(this.MesLabelControl);
            this.ClientPanel.Controls.Add(this.AnioLabelControl);
            this.ClientPanel.Controls.Add(this.AnioSpinEdit);
            this.ClientPanel.Location = new Point(0, 61);
            this.ClientPanel.Size = new Size(469, 202);
            // 
            // GeneralSmallImageCollection
            // 
            this.GeneralSmallImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("GeneralSmallImageCollection.ImageStream")));
            this.GeneralSmallImageCollection.Images.SetKeyName(0, "exit_24_hot.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(1, "user_32.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(2, "win_32_hot.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(3, "Help.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(4, "1412975925_Revert.png");
            // 
            // CancelSimpleButton
            // 
            this.CancelSimpleButton.ImageOptions.Image = ((Image)(resources.GetObject("CancelSimpleButton.ImageOptions.Image")));
            this.CancelSimpleButton.Location = new Point(246, 139);
            this.CancelSimpleButton.Name = "CancelSimpleButton";
            this.CancelSimpleButton.Size = new Size(75, 23);
            this.CancelSimpleButton.TabIndex = 22;
            this.CancelSimpleButton.Text = "Cancelar";
            this.CancelSimpleButton.Click += new EventHandler(this.CancelSimpleButton_Click);
            // 
            // AceptSimpleButton
            // 
            this.AceptSimpleButton.ImageOptions.Image = ((Image)(resources.GetObject("AceptSimpleButton.ImageOptions.Image")));
            this.AceptSimpleButton.Location = new Point(157, 139);
            this.AceptSimpleButton.Name = "AceptSimpleButton";
            this.AceptSimpleButton.Size = new Size(75, 23);
            this.AceptSimpleButton.TabIndex = 23;
            this.AceptSimpleButton.Text = "Aceptar";
            this.AceptSimpleButton.Click += new EventHandler(this.AceptSimpleButton_Click);
            // 
            // MonthComboBoxEdit
            // 
            this.MonthComboBoxEdit.Location = new Point(126, 59);
            this.MonthComboBoxEdit.MenuManager = this.RibbonControl;
            this.MonthComboBoxEdit.Name = "MonthComboBoxEdit";
            this.MonthComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.MonthComboBoxEdit.Properties.Items.AddRange(new object[] {
                "Enero",
                "Febrero",
                "Marzo",
                "Abril",
                "Mayo",
                "Junio",
                "Julio",
                "Agosto",
                "Septiembre",
                "Octubre",
                "Noviembre",
                "Diciembre"});
            this.MonthComboBoxEdit.Size = new Size(100, 22);
            this.MonthComboBoxEdit.TabIndex = 21;
            // 
            // MesLabelControl
            // 
            this.MesLabelControl.Location = new Point(97, 62);
            this.MesLabelControl.Name = "MesLabelControl";
            this.MesLabelControl.Size = new Size(23, 13);
            this.MesLabelControl.TabIndex = 20;
            this.MesLabelControl.Text = "Mes:";
            // 
            // AnioLabelControl
            // 
            this.AnioLabelControl.Location = new Point(240, 62);
            this.AnioLabelControl.Name = "AnioLabelControl";
            this.AnioLabelControl.Size = new Size(23, 13);
            this.AnioLabelControl.TabIndex = 19;
            this.AnioLabelControl.Text = "Año:";
            // 
            // AnioSpinEdit
            // 
            this.AnioSpinEdit.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.AnioSpinEdit.Location = new Point(272, 59);
            this.AnioSpinEdit.MenuManager = this.RibbonControl;
            this.AnioSpinEdit.Name = "AnioSpinEdit";
            this.AnioSpinEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton()});
            this.AnioSpinEdit.Properties.DisplayFormat.FormatString = "F0";
            this.AnioSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.AnioSpinEdit.Properties.IsFloatValue = false;
            this.AnioSpinEdit.Properties.Mask.EditMask = "F00";
            this.AnioSpinEdit.Size = new Size(100, 22);
            this.AnioSpinEdit.TabIndex = 18;
            // 
            // xANC150010
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(469, 300);
            this.IconOptions.Icon = ((Icon)(resources.GetObject("xANC150010.IconOptions.Icon")));
            this.Name = "xANC150010";
            this.Text = "Seleccionar Mes y Año";
            this.Load += new EventHandler(this.xANC150010_Load);
            ((ISupportInitialize)(this.RibbonControl)).EndInit();
            ((ISupportInitialize)(this.ClientPanel)).EndInit();
            this.ClientPanel.ResumeLayout(false);
            this.ClientPanel.PerformLayout();
            ((ISupportInitialize)(this.GeneralSmallImageCollection)).EndInit();
            ((ISupportInitialize)(this.RepositoryItemProgressBar1)).EndInit();
            ((ISupportInitialize)(this.MonthComboBoxEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.AnioSpinEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
