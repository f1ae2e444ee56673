/*
 * Ribbon and grid event handlers for a form that lists invoices in a DevExpress grid. The download
 * button writes the stored cancellation receipt XML of each checked invoice into a folder the user
 * picks, and logs each file it writes. Grid events paint money columns in en-US currency, fill
 * extra tax columns from an in-memory table, colour cancelled or unmatched rows, and save the
 * layout whenever it changes. The bEnableEvents flag blocks a second click while a long action
 * runs, and each such handler sets it back to true in its finally block. Helper methods look up a
 * project's connection string or database through the license service and pass connection checks
 * on to the export business layer.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AuditaNETCoreCalmera.EntityObjects;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.MINETRA.WinForms.Common.Classes;
using LORVAVEX.PROCNASA.BusinessLayer;

namespace AuditaNETCalmera.Forms
{
    using System.Data;
    using System.Text.RegularExpressions;

    using DevExpress.XtraBars;

    public partial class xANC740010 : eBookGeneralRibbonForm
    {
        #region Methods

        #region Events

        /// <summary>
        /// Writes one XML file per checked row that has a cancellation receipt. It does nothing
        /// with no checked rows, or when the folder dialog leaves the path empty.
        /// </summary>
        private void DescargarACBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Re-entry guard: a click that arrives while another action holds bEnableEvents false
            // is ignored, so the finally block never runs for it.
            if (this.bEnableEvents)
            {
                this.bEnableEvents = false;
                this.Cursor = Cursors.WaitCursor;

                try
                {
                    if (this.TempGridCheckMarkSelection != null && this.TempGridCheckMarkSelection.SelectedCount > 0)
                    {
                        string exportDir = "";

                        FolderBrowserDialog dlg = new FolderBrowserDialog();
                        // The dialog result is not checked; only the chosen path decides whether
                        // the export runs.
                        dlg.ShowDialog();

                        exportDir = dlg.SelectedPath;
                        string strMensajeError = "";
                        if (!string.IsNullOrEmpty(exportDir))
                        {
                            for (int i = 0; i < this.TempGridCheckMarkSelection.SelectedCount; i++)
                            {
                                // The position runs from 0 to SelectedCount - 1, so every checked
                                // row is visited once.
                                var gmaestraInfo = this.GetSelectedMaestra(i);

                                if (gmaestraInfo != null)
                                {
                                    try
                                    {
                                        // The receipt is read fresh from the business layer by
                                        // invoice ID and stored on the row object before it is
                                        // used.
                                        gmaestraInfo.AcuseCancelado = this.CurrentSettings.m_gMaestraBAL.GetAcuseCancelado(gmaestraInfo.ID);

                                        string acuseCancelado = gmaestraInfo.AcuseCancelado.Trim();

                                        if (!string.IsNullOrEmpty(acuseCancelado))
                                        {
                                            // Elimina en blancos y saltos de linea que complican la comprobacion del xml
                                            acuseCancelado = Regex.Replace(acuseCancelado, @">\s+<", "><");

                                            // The name comes from the configured output name
                                            // format plus ".xml". StreamWriter replaces a file
                                            // with the same name already in the folder.
                                            StreamWriter sw =
                                                new StreamWriter(
                                                    Path.Combine(
                                                        exportDir,
                                                        string.Format(
                                                            "{0}.xml",
                                                            this.CurrentSettings.m_gMaestraBAL.GetMaestraOutputFileName(
                                                                gmaestraInfo,
                                                                this.CurrentSettings.OutputNameFormat))));
                                            sw.Write(acuseCancelado);
                                            sw.Close();
                                            // The log entry names the file as Serie-Folio, which
                                            // can differ from the name built for the file on disk.
                                            CLS_Bitacora_BAL.pushBitacoraSAT("Descargas de XML", string.Format("{0}-{1}.xml", gmaestraInfo.Serie, gmaestraInfo.Folio), "", 0, "Descarga OK", gmaestraInfo.Origen, "");
                                        }
                                        else
                                        {
                                            // A missing receipt shows its own message box and the
                                            // loop goes on to the next invoice. The message is
                                            // kept so the final success box is skipped.
                                            strMensajeError = string.Format("La factura con UUID [{0}] no contiene Acuse de Cancelación." + Environment.NewLine + "Verifique si el comprobante fue Importado de Facturak a Guardata", gmaestraInfo.uuid);
                                            MessageBox.Show(strMensajeError);
                                        }
                                    }
                                    catch (Exception exception)
                                    {
                                        // Any failure for one invoice stops the whole loop. The
                                        // outer catch shows only its message, and files already
                                        // written stay in the folder.
                                        throw new Exception(exception.Message);
                                    }
                                }
                            }

                            // strMensajeError holds only the last missing-receipt message, but any
                            // non-empty value is enough to suppress the success box.
                            if (String.IsNullOrEmpty(strMensajeError))
                                MessageBox.Show("Archivos descargados correctamente.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                catch (Exception error)
                {
                    MessageBox.Show(error.Message);
                }
                finally
                {
                    // The check marks are cleared on success, on error and on cancel alike, so the
                    // user must select again for another download.
                    this.TempGridCheckMarkSelection?.ClearSelection();
                    this.bEnableEvents = true;
                    this.Cursor = Cursors.Default;
                }
            }
        }

        private void ExpandbarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Acts on group rows only; with no grouping the call has no visible effect.
            this.ImportGrid1View.ExpandAllGroups();
        }

        private void ColapsebarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ImportGrid1View.CollapseAllGroups();
        }

        private void FilterbarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Each click flips the auto filter row between shown and hidden.
            this.ImportGrid1View.OptionsView.ShowAutoFilterRow = !this.ImportGrid1View.OptionsView.ShowAutoFilterRow;
        }

        private void SearchbarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Toggles the find panel, so one button both opens and closes the search box.
            if (this.ImportGrid1View.IsFindPanelVisible)
            {
                this.ImportGrid1View.HideFindPanel();
            }
            else
            {
                this.ImportGrid1View.ShowFindPanel();
            }
        }

        private void ExportExcelbarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Checked before the try, so a click ignored during another operation does not run
            // the finally block and re-enable events under it.
            if (!this.bEnableEvents)
            {
                return;
            }

            try
            {
                this.bEnableEvents = false;
                this.Cursor = Cursors.WaitCursor;
                this.SetProgramMessage("Exportando datos a Excel");

                // Exports ImportGrid2Control1, not the ImportGrid1View that the other ribbon
                // buttons act on.
                CLS_Excel.ExportAndOpenExcelFile(this.ImportGrid2Control1);
            }
            catch (Exception exception)
            {
                MessageBox.Show("ExportExcelbarButtonItem_ItemClick: " + exception.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                this.bEnableEvents = true;
                this.Cursor = Cursors.Default;
                this.SetProgramMessage("");
            }
        }

        private void PrintPreviewbarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ImportGrid1View.ShowPrintPreview();
        }

        /// <summary>
        /// Formats the four money columns with en-US rules, so they show "$" and comma grouping
        /// whatever the machine's culture is. Pattern 14 puts negatives in parentheses, so -1234.5
        /// shows as "($ 1,234.50)". All other columns keep their default text.
        /// </summary>
        private void ImportGrid1View_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            // recuperar el separador de decimales
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
            // Cloning gives a separate writable NumberFormatInfo, so setting the negative pattern
            // changes only this copy.
            System.Globalization.NumberFormatInfo nfi = (System.Globalization.NumberFormatInfo)ci.NumberFormat.Clone();
            nfi.CurrencyNegativePattern = 14;

            // The text is built for every column, but only the four money columns below use it.
            string textoMoneda = string.Format(nfi, "{0:c2}", e.Value);
            if (e.Column.FieldName == "TOTAL" || e.Column.FieldName == "SUBTOTAL" || e.Column.FieldName == "IVA" || e.Column.FieldName == "DESCUENTO")
                e.DisplayText = textoMoneda;
        }

        /// <summary>
        /// Supplies values for the unbound tax columns listed in columnasNuevas by looking them up
        /// in dtFacturasImpuestos. Any other column, and any set-data call, is left untouched.
        /// </summary>
        private void ImportGrid1View_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            if (columnasNuevas.Contains(e.Column.FieldName))
            {
                if (e.IsGetData)
                {
                    var gMaestrainfo = (CLS_gMaestraInfo)e.Row;

                    if (gMaestrainfo != null)
                    {
                        if (this.dtFacturasImpuestos != null && this.dtFacturasImpuestos.Rows.Count > 0)
                        {
                            // The filter matches the invoice ID and the tax code, which is the
                            // column's field name. For ID 57 and column "IVA" it becomes "ID=57
                            // AND IMP='IVA'".
                            DataRow[] rowsImportes =
                                this.dtFacturasImpuestos.Select(
                                    string.Format(
                                        "ID={0} AND IMP='{1}'",
                                        gMaestrainfo.ID,
                                        e.Column.FieldName.Trim()));
                            // Only the first matching row is used. With no match, e.Value is not
                            // set and the cell stays empty.
                            if (rowsImportes.Length > 0)
                            {
                                double importe =
                                    Convert.ToDouble(rowsImportes[0]["IMPORTE"].ToString());
                                e.Value = ToCurrency(importe, gMaestrainfo);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rows with negative handles, such as group rows, are skipped, so only data rows are
        /// coloured.
        /// </summary>
        private void ImportGrid1View_RowStyle(object sender, RowStyleEventArgs e)
        {
            if (e.RowHandle >= 0)
            {
                bool cancelado = Convert.ToBoolean(this.ImportGrid1View.GetRowCellValue(e.RowHandle, this.ImportGrid1View.Columns["CANCELADO"]));
                string RazonSocialEmisor = Convert.ToString(this.ImportGrid1View.GetRowCellValue(e.RowHandle, this.ImportGrid1View.Columns["RAZONSOCIALEMISOR"]));

                if (cancelado)
                {
                    e.Appearance.BackColor = System.Drawing.Color.Salmon;
                    e.Appearance.BackColor2 = Color.SeaShell;
                }

                // This check runs after the cancelled one, so a cancelled row whose emitter name
                // holds one of these not-found texts ends up yellow rather than salmon.
                if (RazonSocialEmisor == "No se encontro el RFC" || RazonSocialEmisor == "No se encontro el UUID")
                {
                    e.Appearance.BackColor = System.Drawing.Color.LightYellow;
                    e.Appearance.BackColor2 = Color.Yellow;
                }
            }
        }
        /// <summary>
        /// Saves the layout on every layout change, under a name derived from the selected origin,
        /// so each origin keeps its own column setup. Any error while saving is ignored.
        /// </summary>
        private void ImportGrid1View_Layout(object sender, EventArgs e)
        {
            try
            {
                CLS_xtraGridControl grid = new CLS_xtraGridControl();
                grid.SaveDevexpressLayout(GetNameLayout(this.OrigenSeleccionado), this.ImportGrid1View);
            }
            catch
            {

            }
        }

        private void ExportarEspiritbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

        }

        #endregion Events

        /// <summary>
        /// Asks the license service for the project by ID and returns its system connection string.
        /// It returns "" when no project is found.
        /// </summary>
        private string BuscaConexionEspirit(int IDproy)
        {
            try
            {
                CLS_Project objProyecto = new CLS_Project();
                CLS_LicenseServiceProxy objLicenseServiceProxy = new CLS_LicenseServiceProxy();
                objLicenseServiceProxy.LicenseServiceActive();
                CLS_ProjectInfo objProyectoInfo = new CLS_ProjectInfo();
                objProyectoInfo = objLicenseServiceProxy.GetProject(IDproy);//Buscamos por ID
                if (objProyectoInfo != null) // Verifica que se haya encontrado información sobre el proyecto
                {
                    CLS_Config99 oConfig = new CLS_Config99();
                    oConfig = objProyecto.GetConnectionStringsObject(objProyectoInfo);
                    return oConfig.SystemConnectionString;
                }
                else
                {
                    return "";
                }

            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception that carries only the original message.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same lookup as BuscaConexionEspirit, but returns the DbSystem value of the project's
        /// configuration instead of the connection string.
        /// </summary>
        private string BuscaBaseDatosEspirit(int IDproy)
        {
            try
            {
                CLS_Project objProyecto = new CLS_Project();
                CLS_LicenseServiceProxy objLicenseServiceProxy = new CLS_LicenseServiceProxy();
                objLicenseServiceProxy.LicenseServiceActive();
                CLS_ProjectInfo objProyectoInfo = new CLS_ProjectInfo();
                objProyectoInfo = objLicenseServiceProxy.GetProject(IDproy);//Buscamos por ID
                if (objProyectoInfo != null) // Verifica que se haya encontrado información sobre el proyecto
                {
                    CLS_Config99 oConfig = new CLS_Config99();
                    oConfig = objProyecto.GetConnectionStringsObject(objProyectoInfo);
                    return oConfig.DbSystem;
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Creates a new business-layer object on each call and returns its connection check result
        /// for the given connection string.
        /// </summary>
        private bool VerificaConexionEspirit(string StringConexionEspirit)
        {
            CLS_ExportarEspirit_BAL objExportarEspirit = new CLS_ExportarEspirit_BAL();
            return objExportarEspirit.VerificaConexionEspirit(StringConexionEspirit);
        }
        /// <summary>
        /// Like VerificaConexionEspirit, a new business-layer object is made per call. It returns
        /// that object's empty-database check for the connection string.
        /// </summary>
        private bool CompruebaBaseVaciaEspirit(string StringConexionEspirit)
        {
            CLS_ExportarEspirit_BAL objExportarEspirit = new CLS_ExportarEspirit_BAL();
            return objExportarEspirit.CompruebaBaseVaciaEspirit(StringConexionEspirit);
        }
        /// <summary>
        /// Both the search-mode combo and the date-range checkbox funnel into habilitaControles, so
        /// which controls are enabled is decided in one place.
        /// </summary>
        private void BusquedaPorcomboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            habilitaControles();
        }
        private void UsarRangoFechascheckBox_Click(object sender, EventArgs e)
        {
            habilitaControles();
        }
        private void btnLimpiar_Click(object sender, EventArgs e)
        {
            // Clears only the text list box; other search fields keep their values.
            this.textBoxListaEFC.Text = string.Empty;
        }

        #endregion

        #region funciones
        private void VerDuplicadoscheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }
        #endregion
        #region ExportarXMLEspirit
        private void TrabajadoresEspiritbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

        }

        private void ClientPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        private void ImportGrid2Control1_Click(object sender, EventArgs e)
        {

        }

        private void ImportGrid1View_CustomSummaryCalculate(object sender, CustomSummaryEventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// Frees the designer's components only on an explicit dispose, then always calls the base
        /// class so the form's own handles are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
