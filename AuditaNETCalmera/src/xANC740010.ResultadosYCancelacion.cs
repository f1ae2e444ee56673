/*
 * Handles the results of a background search for tax documents, and the ribbon actions taken on
 * those documents. Callback_GralCallBack2 receives progress, error and completion steps from the
 * background task. On completion it converts the amount columns, keeps only the rows that match
 * the searched UUIDs or folios, and binds the result to the import grid. The ribbon handlers act
 * on the rows checked in TempGridCheckMarkSelection, resolving each one through
 * GetSelectedMaestra, then refresh the grid or clear the selection. Most handlers share
 * bEnableEvents as a re-entrancy guard: each one checks it, clears it while working, and sets it
 * back in finally.
 */
#region Libraries
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using DevExpress.XtraSplashScreen;
using Microsoft.VisualBasic.FileIO;

using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.PROCNASA.Controls;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;

#endregion

namespace AuditaNETCalmera.Forms
{
    public partial class xANC740010 : eBookGeneralRibbonForm
    {
        #region "Callbacks del procesamiento"
        /// <summary>
        /// Runs once for each message from the background task and switches on StepCustom. Every
        /// path, including an exception, ends with the default cursor. ERROR, FINISHED and any
        /// exception also clear the status text, hide LoadingSplash and set bEnableEvents back to
        /// true. MESSAGE only updates the status text and leaves the guard as it is.
        /// </summary>
        private void Callback_GralCallBack2(object sender, CLS_BackgroundResponse e)
        {
            try
            {
                switch (e.Response.StepCustom)
                {
                    case "ERROR":
                        SetProgramMessage(string.Empty);
                        LoadingSplash.Hide();
                        MessageBox.Show($"El proceso terminó con error: {e.Response.MssgError}",
                            "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        bEnableEvents = true;
                        break;
                    case "MESSAGE":
                        SetProgramMessage(e.Response.StrValue);
                        break;
                    case "FINISHED":
                        try
                        {
                            // If anything below throws, the grid stays unbound, because the outer
                            // catch does not rebind it.
                            ImportGrid2Control1.DataSource = null;
                            // "as" gives null when Obj is not a DataTable, and the next line then
                            // throws. The inner finally restores the guard and the splash, and the
                            // outer catch shows the message.
                            DataTable resultTable = e.Response.Obj as DataTable;
                            if (resultTable.Rows.Count > 0)
                            {
                                // The button starts disabled so the |= below turns it on only if
                                // at least one row qualifies. With no rows, the button keeps its
                                // previous state.
                                TrabajadoresEspiritbarButtonItem.Enabled = false;
                                foreach (DataRow row in resultTable.Rows)
                                {
                                    string origen = row["ORIGEN"].ToString().Trim();
                                    string tipoComprobante = row["TIPOCOMPROBANTE"].ToString().Trim();
                                    // The button is enabled when any row is "Recibos de Nómina"
                                    // with comprobante type "egreso".
                                    TrabajadoresEspiritbarButtonItem.Enabled |= origen == "Recibos de Nómina" && string.Equals(tipoComprobante, "egreso");
                                    string tipoCambio = string.IsNullOrEmpty(row["TIPOCAMBIO"].ToString()) ? "0" : row["TIPOCAMBIO"].ToString();
                                    string moneda = row["MONEDA"].ToString().Trim();
                                    // Each amount is replaced in place by the result of
                                    // ToCurrency2, which gets the raw amount, the row's exchange
                                    // rate, currency, origin and document type; blanks count as 0.
                                    // This runs on resultTable before filtering, so the rows
                                    // imported below already carry the converted values.
                                    foreach (string amountColumn in new[] { "TOTAL", "SUBTOTAL", "IVA", "DESCUENTO", "MONTOPAGO" })
                                    {
                                        string amount = string.IsNullOrEmpty(row[amountColumn].ToString()) ? "0" : row[amountColumn].ToString();
                                        row[amountColumn] = ToCurrency2(Convert.ToDouble(amount), Convert.ToDouble(tipoCambio), moneda, origen, tipoComprobante);
                                    }
                                }
                            }

                            // Clone copies the columns and constraints but no rows, so the
                            // filtered table starts empty with the same schema.
                            DataTable filteredTable = resultTable.Clone();
                            filteredTable.TableName = "dtCompImportSAT";
                            string searchBy = BusquedaPorcomboBoxEdit.Text.ToUpper();
                            // The plain and CSV variants of each search mode filter the same way.
                            // The combo text is upper-cased, so letter case does not matter. Any
                            // other mode skips the filtering below.
                            bool byUuid = searchBy == "UUID" || searchBy == "UUID CSV";
                            bool byFolio = searchBy == "FOLIO" || searchBy == "FOLIO CSV";
                            if (byUuid || byFolio)
                            {
                                string filterColumn = byUuid ? "UUID" : "Folio";
                                string valueColumn = byUuid ? "UUID" : "FOLIO";
                                string notFoundText = byUuid ? "No se encontro el UUID" : "No se encontro el Folio";
                                string noRepeatedText = byUuid ? "No existen UUID repetidos" : "No existen Folios repetidos";

                                // Valores holds one searched value per row, in its first column.
                                // Each value yields its matching rows or, when the duplicates view
                                // is off, one placeholder row saying it was not found. A value
                                // that matches several rows imports all of them, and a value
                                // repeated in Valores imports its matches again.
                                foreach (DataRow valueRow in Valores.Rows)
                                {
                                    string value = valueRow[0].ToString();
                                    // The value is trimmed and its single quotes are doubled so it
                                    // forms a valid string literal in the Select expression; for
                                    // example, O'Hara gives Folio='O''Hara'. The not-found
                                    // placeholder below stores the untrimmed value.
                                    DataRow[] foundRows = resultTable.Select(string.Format("{0}='{1}'", filterColumn, value.Trim().Replace("'", "''")));
                                    if (foundRows.Length != 0)
                                    {
                                        foreach (DataRow foundRow in foundRows)
                                            filteredTable.ImportRow(foundRow);
                                    }
                                    else if (!VerDuplicadoscheckBox.Checked)
                                    {
                                        // Rows.Add with no values creates and appends a row with
                                        // column defaults. The fields set here make the row read
                                        // as a not-found entry rather than a document.
                                        DataRow missingRow = filteredTable.Rows.Add();
                                        missingRow["CANCELADO"] = 0;
                                        missingRow["IDPDF"] = 0;
                                        missingRow["ORIGEN"] = "";
                                        missingRow["TIPOCOMPROBANTE"] = "";
                                        missingRow["TIPOCAMBIO"] = 0;
                                        missingRow["TOTAL"] = 0;
                                        missingRow["SUBTOTAL"] = 0;
                                        missingRow["IVA"] = 0;
                                        missingRow["DESCUENTO"] = 0;
                                        missingRow["RFCEMISOR"] = "";
                                        missingRow["RFCRECEPTOR"] = "";
                                        missingRow[valueColumn] = value;
                                        missingRow["RAZONSOCIALEMISOR"] = notFoundText;
                                        missingRow["RAZONSOCIALRECEPTOR"] = notFoundText;
                                    }
                                }

                                // Reached when Valores is empty, or when every value missed while
                                // the duplicates view was checked. A single row then states that
                                // no repeated values exist.
                                if (filteredTable.Rows.Count == 0)
                                {
                                    DataRow emptyRow = filteredTable.Rows.Add();
                                    emptyRow["CANCELADO"] = 0;
                                    emptyRow["IDPDF"] = 0;
                                    emptyRow["ORIGEN"] = "";
                                    emptyRow["TIPOCOMPROBANTE"] = "";
                                    emptyRow["TIPOCAMBIO"] = 0;
                                    emptyRow["TOTAL"] = 0;
                                    emptyRow["SUBTOTAL"] = 0;
                                    emptyRow["IVA"] = 0;
                                    emptyRow["DESCUENTO"] = 0;
                                    emptyRow["RFCEMISOR"] = "";
                                    emptyRow["RFCRECEPTOR"] = "";
                                    emptyRow[valueColumn] = noRepeatedText;
                                    emptyRow["RAZONSOCIALEMISOR"] = "";
                                    emptyRow["RAZONSOCIALRECEPTOR"] = noRepeatedText;
                                }
                            }

                            // addAndRemoveColumns rebuilds the view from the filtered table, and
                            // the returned view is reassigned before binding. Its groups are
                            // expanded after the data is bound.
                            ImportGrid1View = addAndRemoveColumns(filteredTable, ImportGrid1View);
                            ImportGrid2Control1.DataSource = filteredTable;
                            ImportGrid1View.ExpandAllGroups();
                        }
                        finally
                        {
                            // Runs whether the FINISHED step succeeds or throws, so the form is
                            // unlocked even when the outer catch shows an error.
                            bEnableEvents = true;
                            SetProgramMessage(string.Empty);
                            LoadingSplash.Hide();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                SetProgramMessage(string.Empty);
                LoadingSplash.Hide();
                MessageBox.Show($"Callback_GralCallBack2: {ex.Message}",
                            "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                bEnableEvents = true;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        #endregion

        #region "Eventos de la forma"

        /// <summary>
        /// Opens xANC140010 modally with the checked documents and the current settings, then
        /// clears the check marks once the dialog closes. Does nothing while another guarded
        /// handler is running.
        /// </summary>
        private void AgrupacionBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                // The check above has passed, so this always sets the flag to false, which blocks
                // the other guarded handlers until the finally.
                bEnableEvents = !bEnableEvents;
                Cursor = Cursors.WaitCursor;
                try
                {
                    if (TempGridCheckMarkSelection != null && TempGridCheckMarkSelection.SelectedCount > 0)
                    {
                        List<CLS_gMaestraInfo> selectedDocs = new List<CLS_gMaestraInfo>();
                        // Rows without a document (no ID) are added as null. Count therefore
                        // equals SelectedCount, and the check below only guards against an empty
                        // selection.
                        for (int i = 0; i < TempGridCheckMarkSelection.SelectedCount; i++)
                            selectedDocs.Add(GetSelectedMaestra(i));
                        if (selectedDocs.Count > 0)
                        {
                            // The using disposes the dialog after ShowDialog returns.
                            using (var form = new xANC140010())
                            {
                                form.gMaestraInfoList = selectedDocs;
                                form.CurrentSettings = CurrentSettings;
                                form.ShowDialog();
                            }
                            TempGridCheckMarkSelection.ClearSelection();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"{ex.Message}{Environment.NewLine}{ex.StackTrace}", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                finally
                {
                    bEnableEvents = true;
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// After confirmation, moves the checked documents to another fiscal year ("ejercicio")
        /// through xANC150010, which receives the list, the gMaestra business object and the
        /// current satellite.
        /// </summary>
        private void CambiarañoBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = !bEnableEvents;
                Cursor = Cursors.WaitCursor;
                try
                {
                    if (TempGridCheckMarkSelection != null && TempGridCheckMarkSelection.SelectedCount > 0)
                    {
                        if (MessageBox.Show("Confirma que desea mover los registros seleccionados a otro ejercicio?", "Información", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            List<CLS_gMaestraInfo> selectedDocs = new List<CLS_gMaestraInfo>();
                            for (int i = 0; i < TempGridCheckMarkSelection.SelectedCount; i++)
                                selectedDocs.Add(GetSelectedMaestra(i));
                            if (selectedDocs.Count > 0)
                            {
                                using (var form = new xANC150010())
                                {
                                    form.gMaestraInfoList = selectedDocs;
                                    form.gMaestraBal = CurrentSettings.m_gMaestraBAL;
                                    form.CurrentSatellite = CurrentSatellite;
                                    form.ShowDialog();
                                }
                                // Reloads after the dialog closes, whatever the user did in it, so
                                // the grid reflects any moved records.
                                reloadData();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"{ex.Message}{Environment.NewLine}{ex.StackTrace}", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                finally
                {
                    bEnableEvents = true;
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Flips the preview row display of the import grid on each click. This handler is not
        /// guarded by bEnableEvents.
        /// </summary>
        private void ShowInfobarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (ImportGrid1View.OptionsView.ShowPreview)
            {
                ImportGrid1View.OptionsView.ShowPreview = false;
            }
            else
            {
                ImportGrid1View.OptionsView.ShowPreview = true;
            }
        }

        /// <summary>
        /// After confirmation, cancels each checked document and then reruns the search. Nothing
        /// happens when every row is selected, because the IsSelectedAll check excludes that case.
        /// </summary>
        private void CancelarbarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = !bEnableEvents;
                Cursor = Cursors.WaitCursor;
                try
                {
                    if (TempGridCheckMarkSelection != null && TempGridCheckMarkSelection.SelectedCount > 0 && !TempGridCheckMarkSelection.IsSelectedAll)
                    {
                        if (MessageBox.Show("Confirma que desea cancelar los documentos seleccionados?", "Información", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            for (int i = 0; i < TempGridCheckMarkSelection.SelectedCount; i++)
                            {
                                CLS_gMaestraInfo selectedDoc = GetSelectedMaestra(i);
                                if (selectedDoc != null)
                                {
                                    // These fields are set on the document object before
                                    // CancelOnSatellite is called, so they stay set on it even
                                    // when that call returns false.
                                    selectedDoc.Cancelado = true;
                                    selectedDoc.Informacion = "Cancelado";
                                    selectedDoc.FechaCambioEstatus = DateTime.Now;
                                    // Only a successful cancel is logged, under "Canceladas", with
                                    // a name built from the series and folio plus ".xml"; for
                                    // example, series A and folio 120 give A120.xml. A failed
                                    // cancel is not reported.
                                    if (CurrentSettings.m_gMaestraBAL.CancelOnSatellite(selectedDoc, CurrentSettings.FieldsMaestra))
                                    {
                                        if (CurrentSatellite == AuditaNETCoreCalmera.EntityObjects.SatelliteType.Bancos)
                                            CLS_BitacoraBAL.PushBitacora("Canceladas", string.Format("{0}{1}.xml", selectedDoc.Serie, selectedDoc.Folio), "", 0, "Cancelada OK", selectedDoc.Origen, "");
                                        else
                                            CLS_BitacoraBAL.PushBitacora("Canceladas", string.Format("{0}{1}.xml", selectedDoc.Serie, selectedDoc.Folio), "", 0, "Cancelada OK", selectedDoc.Origen, "");
                                    }
                                }
                            }
                            // The guard is reopened only for the click, so a search handler that
                            // checks bEnableEvents is not blocked, and then closed again. The
                            // finally reopens it for good.
                            bEnableEvents = true;
                            SearchSimpleButton.PerformClick();
                            bEnableEvents = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"{ex.Message}{Environment.NewLine}{ex.StackTrace}", "Infromación", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                finally
                {
                    bEnableEvents = true;
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Toggles m_IsCancelledVisible and the caption in the same way as
        /// ShowCancelledbarButtonItem_ItemClick. It does not check bEnableEvents or run a search;
        /// it only shows the wait form and closes it again in finally within the same call.
        /// </summary>
        private void ShowCancelledbarButtonItem_ItemClick_OLD(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (m_IsCancelledVisible)
                {
                    m_IsCancelledVisible = false;
                    ShowCancelledbarButtonItem.Caption = "Mostrar canceladas";
                }
                else
                {
                    m_IsCancelledVisible = true;
                    ShowCancelledbarButtonItem.Caption = "Ocultar canceladas";
                }
                Cursor = Cursors.WaitCursor;
                if (!splashScreenManager1.IsSplashFormVisible)
                    splashScreenManager1.ShowWaitForm();
                splashScreenManager1.SetWaitFormDescription("Obteniendo el resumen mensual...");
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{ex.Message}{Environment.NewLine}{ex.StackTrace}", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                if (splashScreenManager1.IsSplashFormVisible)
                    splashScreenManager1.CloseWaitForm();
                Cursor = Cursors.Default;
            }
        }


        /// <summary>
        /// Toggles whether cancelled documents are shown, updates the caption to match, and reruns
        /// the search by calling SearchSimpleButton_Click directly.
        /// </summary>
        private void ShowCancelledbarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    m_IsCancelledVisible = !m_IsCancelledVisible;
                    ShowCancelledbarButtonItem.Caption = (m_IsCancelledVisible ? "Ocultar" : "Mostrar") + " canceladas";
                    // The guard is reopened before the search call so that a search guarded by
                    // bEnableEvents can run. The finally below does not touch the flag, so it
                    // stays as the search leaves it.
                    bEnableEvents = true;
                    SearchSimpleButton_Click(sender, e);
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"{ex.Message}{Environment.NewLine}{ex.StackTrace}", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                finally
                {
                    // Closes the wait form if one is still visible, and resets the cursor.
                    if (splashScreenManager1.IsSplashFormVisible)
                        splashScreenManager1.CloseWaitForm();
                    Cursor = Cursors.Default;
                }
            }
        }
        /// <summary>
        /// Handles a change notification from a relation collection. It appends DataSetCounter to
        /// the relation's child table name and to the relation name, then increments the counter.
        /// For example, with the counter at 2, child table Detalle and relation Rel become Detalle2
        /// and Rel2, and the next change uses 3. The casts throw if the event args or the element
        /// are of another type.
        /// </summary>
        private void Relations_CollectionChanged(object sender, EventArgs e)
        {
            System.ComponentModel.CollectionChangeEventArgs eCollection = (System.ComponentModel.CollectionChangeEventArgs)e;
            DataRelation dr = (System.Data.DataRelation)eCollection.Element;
            dr.ChildTable.TableName = dr.ChildTable.TableName + DataSetCounter.ToString();
            dr.RelationName = dr.RelationName + DataSetCounter.ToString();
            DataSetCounter++;
        }
        #endregion
    }
}
