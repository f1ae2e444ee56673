/*
 * Event handlers for the ribbon buttons of the xANC740010 form, plus two table helpers. The
 * handlers act on the rows checked in TempGridCheckMarkSelection: they turn them into
 * CLS_gMaestraInfo records with GetSelectedMaestra, or read the grid row directly, then call
 * CurrentSettings.m_gMaestraBAL or open a modal dialog. They share the bEnableEvents flag as a
 * re-entry guard. Most set it to false on entry and back to true in their finally block, and most
 * clear the checked selection afterwards. FiltrarDuplicados and ConvertCSVtoDataTable work on any
 * DataTable or file path passed in and touch no form state.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using LORVAVEX.MINETRA.CoreFoundation.eBook;
using LORVAVEX.MINETRA.Satelites.Guardata.BusinessLogic;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.Common;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.MINETRA.WinForms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using System.Xml;
using DevExpress.XtraSplashScreen;
using AuditaNETCalmera.Forms;
using AuditaNETCalmera.Forms.Grupos;
using LORVAVEX.MINETRA.WinForms.Common;
using System.Windows.Forms;
using LORVAVEX.MINETRA.CoreFoundation.Common;

namespace AuditaNETCalmera.Forms
{
    public partial class xANC740010 : eBookGeneralRibbonForm
    {
        /// <summary>
        /// For each checked document, reads the total from the stored XML, asks
        /// comprobanteBAL.EstatusAnteSAT for its status, and writes back any change to the
        /// cancelled flag, then shows a summary. This handler does not check bEnableEvents on
        /// entry, but its finally block sets it to true. The finally block also clears the
        /// selection and presses the search button, so the grid reloads on success and on failure.
        /// </summary>
        private void ValidarVsSATBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Any exception, such as malformed XML or a missing "total" column, ends the whole
            // loop. The catch then shows only the message, and the summary is not shown.
            try
            {
                // Counts documents that come back as CANCELADO from the status query.
                int canceladosSAT = 0;
                // Counts documents whose stored Cancelado flag was already true before the query.
                // It is read before any update in this loop.
                int canceladosDOCTOS = 0;
                // Counts documents whose status is neither VIGENTE nor CANCELADO, which includes
                // any other text returned by the query.
                int noEncontradosSAT = 0;
                if (TempGridCheckMarkSelection.SelectedCount == 0)
                    throw new Exception("No se ha seleccionado ningún comprobante para validar.");
                
                CLS_ComprobanteBAL comprobanteBAL = new CLS_ComprobanteBAL();
                CLS_IoXMLBAL XMLBAL = new CLS_IoXMLBAL();
                for (int i = 0; i < TempGridCheckMarkSelection.SelectedCount; i++)
                {
                    // The wait form is shown lazily on the first pass and checked again on each
                    // pass. Application.DoEvents lets it repaint while the loop holds the UI
                    // thread.
                    if (!splashScreenManager1.IsSplashFormVisible) { splashScreenManager1.ShowWaitForm(); }
                    splashScreenManager1.SetWaitFormDescription(string.Format("Validando {0} de {1}", (i + 1).ToString(), TempGridCheckMarkSelection.SelectedCount.ToString()));
                    Application.DoEvents();
                    // GetSelectedMaestra can return null for a checked row. That case only updates
                    // the wait-form text and skips the document.
                    CLS_gMaestraInfo gMaestraInfo = GetSelectedMaestra(i);
                    if (gMaestraInfo != null)
                    {
                        if (gMaestraInfo.Cancelado) canceladosDOCTOS++;
                        // The XML is loaded here by ID because the grid record does not carry it.
                        // An empty result skips parsing and leaves the document unchanged.
                        gMaestraInfo.XML = CurrentSettings.m_gMaestraBAL.GetXML(gMaestraInfo.ID);
                        bool cancelado = true;
                        if (!String.IsNullOrEmpty(gMaestraInfo.XML))
                        {
                            XmlDocument comprobanteXml = new XmlDocument();
                            DataSet comprobanteDataSet = new DataSet();
                            comprobanteXml.LoadXml(gMaestraInfo.XML);
                            XmlReader comprobanteReader ;
                            // GetAddendaNode receives the XML as a string. When it finds an
                            // addenda, the addenda is removed from its parent before reading, so
                            // the DataSet is built without the addenda's elements.
                            XmlNode addendaNode = XMLBAL.GetAddendaNode(comprobanteXml.InnerXml);
                            XmlNode comprobanteNode;
                            if (addendaNode != null)
                            {
                                comprobanteNode = addendaNode.ParentNode;
                                XmlDocument xd = comprobanteNode.OwnerDocument;
                                comprobanteNode.RemoveChild(addendaNode);
                                // The StringWriter output is never read; only comprobanteNode is passed
                                // on to the reader.
                                StringWriter sw = new StringWriter();
                                XmlTextWriter writer = new XmlTextWriter(sw);
                                xd.WriteTo(writer);
                                // The reader walks the parent of the removed addenda, which
                                // belongs to xd, the node's own document, not to comprobanteXml.
                                comprobanteReader = new XmlNodeReader(comprobanteNode);
                            }
                            else
                            {
                                comprobanteReader = new XmlNodeReader(comprobanteXml);
                            }
                            // DataSetCounter is reset and Relations_CollectionChanged is attached
                            // before ReadXml. The handler then sees the relations the DataSet adds
                            // while it infers nested tables from the XML.
                            DataSetCounter = 0;
                            comprobanteDataSet.Relations.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(Relations_CollectionChanged);
                            comprobanteDataSet.ReadXml(comprobanteReader);
                            DataTable comprobanteTabla = comprobanteDataSet.Tables[0];
                            double total = Convert.ToDouble(comprobanteTabla.Rows[0]["total"].ToString());
                            String estatus = comprobanteBAL.EstatusAnteSAT(gMaestraInfo.RFCEmisor, gMaestraInfo.RFCReceptor, total, gMaestraInfo.uuid);
                            // Only the two exact strings VIGENTE and CANCELADO change anything.
                            // Every other status is counted as not found, and the stored record is
                            // left as it is.
                            if (estatus != "VIGENTE" && estatus != "CANCELADO")  noEncontradosSAT++;
                            if (estatus == "VIGENTE" || estatus == "CANCELADO")
                            {
                                // VIGENTE maps to not cancelled and CANCELADO maps to cancelled.
                                // For example, a document stored with Cancelado=false that comes
                                // back CANCELADO raises canceladosSAT and is saved with
                                // Cancelado=true and Informacion "Cancelado".
                                cancelado = estatus == "VIGENTE" ? false : true;
                                if (cancelado) canceladosSAT++;
                                // The record is written only when the status from the query
                                // differs from the stored flag, so documents already in step cause
                                // no save.
                                if (gMaestraInfo.Cancelado != cancelado)
                                {
                                    gMaestraInfo.Cancelado = cancelado;
                                    gMaestraInfo.Informacion = cancelado == false ? "Documento Válido" : "Cancelado";
                                    // CancelOnSatellite persists the changed flag and information
                                    // text. Its boolean result only decides whether the wait form
                                    // shows the saving message.
                                    if (CurrentSettings.m_gMaestraBAL.CancelOnSatellite(gMaestraInfo, CurrentSettings.FieldsMaestra))
                                    {
                                        splashScreenManager1.SetWaitFormDescription(string.Format("Guardando Estatus de Factura {0} de {1}", (i + 1).ToString(), TempGridCheckMarkSelection.SelectedCount.ToString()));
                                        Application.DoEvents();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        splashScreenManager1.SetWaitFormDescription(string.Format("No se encontró Factura {0} de {1}", (i + 1).ToString(), TempGridCheckMarkSelection.SelectedCount.ToString()));
                        Application.DoEvents();
                    }
                }
                // The wait form is closed before MessageBox.Show so the summary is not hidden
                // behind it. The finally block checks visibility again before closing.
                if (splashScreenManager1.IsSplashFormVisible) splashScreenManager1.CloseWaitForm();
                // The summary is built by repeated String.Format calls that append one line at a
                // time to the text so far.
                string message = String.Format("El proceso de validación ha finalizado, se encontraron: {0}", Environment.NewLine);
                message = String.Format("{0}{1} comprobantes cancelados en SAT.{2}", message, canceladosSAT, Environment.NewLine);
                message = String.Format("{0}{1} comprobantes cancelados en el Sistema.{2}", message, canceladosDOCTOS, Environment.NewLine);
                message = String.Format("{0}{1} comprobantes NO encontrados en el SAT.{2}{2}", message, noEncontradosSAT, Environment.NewLine);
                message = String.Format("{0}Los comprobantes han sido actualizados en base a la información del SAT, de la siguiente manera: {1}", message, Environment.NewLine);
                message = String.Format("{0}{1} comprobantes cancelados en SAT.{2}", message, canceladosSAT, Environment.NewLine);
                message = String.Format("{0}{1} comprobantes cancelados en el Sistema.{2}", message, canceladosSAT, Environment.NewLine);

                MessageBox.Show(message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Informacion ", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                TempGridCheckMarkSelection.ClearSelection();
                SetProgramMessage(String.Empty);
                bEnableEvents = true;
                Cursor = Cursors.Default;
                if (splashScreenManager1.IsSplashFormVisible) splashScreenManager1.CloseWaitForm();
                SearchSimpleButton.PerformClick();
            }
        }

        /// <summary>
        /// Sends the IDs of every checked document to DesmarcarPoliza in a single call, then clears
        /// the selection.
        /// </summary>
        private void DesmarcarPolizaBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    Cursor = Cursors.WaitCursor;
                    if (TempGridCheckMarkSelection != null && TempGridCheckMarkSelection.SelectedCount > 0)
                    {
                        List<String> gMaestraIDs = new List<String>();
                        for (int i = 0; i < TempGridCheckMarkSelection.SelectedCount; i++)
                        {
                            CLS_gMaestraInfo gMaestraInfo = GetSelectedMaestra(i);
                            // Rows with no record are skipped, so the list can be shorter than the
                            // selection, or empty.
                            if (gMaestraInfo != null)
                                gMaestraIDs.Add(gMaestraInfo.ID.ToString());
                        }
                        // IDs are passed as strings. The selection is cleared only when this call
                        // returns, so after an error the rows stay checked.
                        CurrentSettings.m_gMaestraBAL.DesmarcarPoliza(gMaestraIDs);
                        TempGridCheckMarkSelection.ClearSelection();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(String.Format("DesmarcarPolizaBarButtonItem_ItemClick: {0}", ex.Message));
                }
                finally
                {
                    SetProgramMessage("");
                    Cursor = Cursors.Default;
                    bEnableEvents = true;
                }
            }
        }
           
        /// <summary>
        /// Opens the xANC290010 dialog modally, handing it the current satellite and settings. It
        /// does not use the grid selection.
        /// </summary>
        private void VerGruposBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    {
                        xANC290010 gruposForm = new xANC290010();
                        gruposForm.CurrentSatellite = this.CurrentSatellite;
                        gruposForm.CurrentSettings = this.CurrentSettings;
                        gruposForm.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(String.Format("VerGruposBarButtonItem_ItemClick: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        /// <summary>
        /// Passes the checked documents to the xANC300010 dialog. The guard check sits inside the
        /// try, so the finally block resets the flag and cursor even when the handler was skipped.
        /// </summary>
        private void CrearGrupoBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (bEnableEvents)
                {
                    bEnableEvents = false;
                    Cursor = Cursors.WaitCursor;
                    // A null selection object and an empty selection both raise the same message,
                    // which the catch shows as information.
                    if (TempGridCheckMarkSelection == null) throw new Exception("Debe seleccionar al menos un Comprobante para hacer el Grupo."); 
                    if (!(TempGridCheckMarkSelection.SelectedCount > 0)) throw new Exception("Debe seleccionar al menos un Comprobante para hacer el Grupo.");
                    List<CLS_gMaestraInfo> gMaestraInfoList = new List<CLS_gMaestraInfo>();
                    // Rows without a document (no ID) are added as null rather than skipped, so
                    // the list count always equals the selection count and the check below passes
                    // whenever anything is selected.
                    for (int i = 0; i < TempGridCheckMarkSelection.SelectedCount; i++) gMaestraInfoList.Add(GetSelectedMaestra(i));
                    if (gMaestraInfoList.Count > 0)
                    {
                        xANC300010 gruposForm = new Grupos.xANC300010();
                        gruposForm.CurrentSatellite = this.CurrentSatellite;
                        gruposForm.CurrentSettings = this.CurrentSettings;
                        // The list can hold null entries, one for each checked row that has no
                        // record.
                        gruposForm.gMaestraList = gMaestraInfoList;  
                        gruposForm.ShowDialog();
                        // The selection is cleared after the dialog closes, whatever the user did
                        // in it.
                        TempGridCheckMarkSelection.ClearSelection();
                    }                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Informacion", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                bEnableEvents = true;
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Opens the xANC320010 report dialog with its configuration buttons hidden and the program
        /// name chosen from CurrentSatellite. When it closes, the handler clears the selection and
        /// calls loadActualDate.
        /// </summary>
        private void ReportesBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    Cursor = Cursors.WaitCursor;
                    // The using block disposes the dialog after ShowDialog returns and after the
                    // follow-up calls.
                    using (xANC320010 formRPT = new xANC320010() { ShowConfigurationButtons = false })
                    {
                        // Any satellite other than AuditaNET gets the name "Guardata".
                        formRPT._ProgramName = CurrentSatellite == AuditaNETCoreCalmera.EntityObjects.SatelliteType.AuditaNET ? "AuditaNET" : "Guardata";
                        formRPT.ShowDialog(this);
                        TempGridCheckMarkSelection.ClearSelection();
                        loadActualDate();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + ex.StackTrace, "Informacion", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                finally
                {
                    SetProgramMessage("");
                    Cursor = Cursors.Default;
                    bEnableEvents = true;
                }
            }
        }

        /// <summary>
        /// Used when a session ID is set. It hands the single checked document to the session store
        /// and closes this form. Otherwise it reruns the search.
        /// </summary>
        private void SelectSINFBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                // Inside the guard bEnableEvents is true, so negating it sets it to false.
                bEnableEvents = !bEnableEvents;
                Cursor = Cursors.WaitCursor;
                try
                {
                    if (TempGridCheckMarkSelection != null && TempGridCheckMarkSelection.SelectedCount > 0)
                    {
                        if (TempGridCheckMarkSelection.SelectedCount > 1)
                        {
                            // The return still runs the finally block, which restores the flag and
                            // cursor.
                            MessageBox.Show("Solo se puede seleccionar un XML, favor de verificar.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        if (SesionId > 0)
                        {
                            
                            CLS_gMaestraInfo gMaestraInfo = GetSelectedMaestra(0);
                            if (gMaestraInfo != null)
                            {
                                // Writes four named values under the session ID through
                                // CLS_SESS_VARS, using stringConexionSINF. Total is written with
                                // ToString in the current culture.
                                CLS_SESS_VARS sessVars = new CLS_SESS_VARS(SesionId.ToString()) { ConnectionString = stringConexionSINF };
                                sessVars.putVar("ID_FIELD", gMaestraInfo.ID.ToString());
                                sessVars.putVar("RFCEmisor_FIELD", gMaestraInfo.RFCEmisor);
                                sessVars.putVar("UUID_FIELD", gMaestraInfo.uuid);
                                sessVars.putVar("TOTAL_FIELD", gMaestraInfo.Total.ToString());
                                // The form closes right after the session values are written. The
                                // finally block still runs on the way out.
                                Close();
                                return;
                            }
                        }
                        // This is reached when there is no session ID or the checked row has no
                        // record. The flag is true only during PerformClick, so code that reads it
                        // during the search sees events enabled. It is then set back to false
                        // until the finally block.
                        bEnableEvents = true;
                        SearchSimpleButton.PerformClick();
                        bEnableEvents = false; 
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, "Infromación", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                finally
                {
                    bEnableEvents = true;
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Returns a new table with the same schema that holds every row of Original having at
        /// least one other row with equal text in all the listed columns, ID included. For example,
        /// rows A, A, B give a result of A, A: each A matches itself and the other one (count 2),
        /// while B matches only itself (count 1).
        /// </summary>
        public DataTable FiltrarDuplicados(DataTable Original)
        {
            // Clone copies only the columns and constraints, not the rows.
            DataTable duplicados = Original.Clone();
            int intContador = 0;
            for (int i = 0; i < Original.Rows.Count; i++)
            {
                // Every row is compared with every row, itself included, so the cost grows with
                // the square of the row count.
                for (int x = 0; x < Original.Rows.Count; x++)
                {
                    // Values are compared through ToString, so DBNull and an empty string are
                    // equal. A listed column missing from Original throws before any row is
                    // imported.
                    if (Original.Rows[i]["ID"].ToString() == Original.Rows[x]["ID"].ToString()
                        && Original.Rows[i]["TIPOCOMPROBANTE"].ToString() == Original.Rows[x]["TIPOCOMPROBANTE"].ToString()
                        && Original.Rows[i]["SERIE"].ToString() == Original.Rows[x]["SERIE"].ToString()
                        && Original.Rows[i]["Folio"].ToString() == Original.Rows[x]["Folio"].ToString()
                        && Original.Rows[i]["FECHAGENERACIONPOLIZA"].ToString() == Original.Rows[x]["FECHAGENERACIONPOLIZA"].ToString()
                        && Original.Rows[i]["FECHATIMBRADO"].ToString() == Original.Rows[x]["FECHATIMBRADO"].ToString()
                        && Original.Rows[i]["FECHAFACTURACION"].ToString() == Original.Rows[x]["FECHAFACTURACION"].ToString()
                        && Original.Rows[i]["FECHAPAGO"].ToString() == Original.Rows[x]["FECHAPAGO"].ToString()
                        && Original.Rows[i]["RFCEMISOR"].ToString() == Original.Rows[x]["RFCEMISOR"].ToString()
                        && Original.Rows[i]["RFCRECEPTOR"].ToString() == Original.Rows[x]["RFCRECEPTOR"].ToString()
                        && Original.Rows[i]["RAZONSOCIALEMISOR"].ToString() == Original.Rows[x]["RAZONSOCIALEMISOR"].ToString()
                        && Original.Rows[i]["RAZONSOCIALRECEPTOR"].ToString() == Original.Rows[x]["RAZONSOCIALRECEPTOR"].ToString()
                        && Original.Rows[i]["UUID"].ToString() == Original.Rows[x]["UUID"].ToString()
                        && Original.Rows[i]["MONTOPAGO"].ToString() == Original.Rows[x]["MONTOPAGO"].ToString()
                        && Original.Rows[i]["DESCUENTO"].ToString() == Original.Rows[x]["DESCUENTO"].ToString()
                        && Original.Rows[i]["TOTAL"].ToString() == Original.Rows[x]["TOTAL"].ToString()
                        && Original.Rows[i]["MONEDA"].ToString() == Original.Rows[x]["MONEDA"].ToString()
                        && Original.Rows[i]["TIPOCAMBIO"].ToString() == Original.Rows[x]["TIPOCAMBIO"].ToString()
                        && Original.Rows[i]["VERSION"].ToString() == Original.Rows[x]["VERSION"].ToString()
                        && Original.Rows[i]["FORMADEPAGO"].ToString() == Original.Rows[x]["FORMADEPAGO"].ToString()
                        && Original.Rows[i]["METODODEPAGO"].ToString() == Original.Rows[x]["METODODEPAGO"].ToString()
                        && Original.Rows[i]["AGRUPACIONID"].ToString() == Original.Rows[x]["AGRUPACIONID"].ToString()
                        && Original.Rows[i]["ANIO"].ToString() == Original.Rows[x]["ANIO"].ToString()
                        && Original.Rows[i]["CANCELADO"].ToString() == Original.Rows[x]["CANCELADO"].ToString()
                        && Original.Rows[i]["CANCELADOCONTABILIZADO"].ToString() == Original.Rows[x]["CANCELADOCONTABILIZADO"].ToString()
                        && Original.Rows[i]["CLAVENOMINA"].ToString() == Original.Rows[x]["CLAVENOMINA"].ToString()
                        && Original.Rows[i]["IDPDF"].ToString() == Original.Rows[x]["IDPDF"].ToString()
                        && Original.Rows[i]["INFORMACION"].ToString() == Original.Rows[x]["INFORMACION"].ToString()
                        && Original.Rows[i]["ISVALID"].ToString() == Original.Rows[x]["ISVALID"].ToString()
                        && Original.Rows[i]["IVA"].ToString() == Original.Rows[x]["IVA"].ToString()
                        && Original.Rows[i]["MES"].ToString() == Original.Rows[x]["MES"].ToString()
                        && Original.Rows[i]["ORIGEN"].ToString() == Original.Rows[x]["ORIGEN"].ToString()
                        && Original.Rows[i]["PERIODICIDADPAGO"].ToString() == Original.Rows[x]["PERIODICIDADPAGO"].ToString()
                        && Original.Rows[i]["POLIZAGENERADA"].ToString() == Original.Rows[x]["POLIZAGENERADA"].ToString()
                        && Original.Rows[i]["SUBTOTAL"].ToString() == Original.Rows[x]["SUBTOTAL"].ToString()
                        && Original.Rows[i]["TIPONOMINA"].ToString() == Original.Rows[x]["TIPONOMINA"].ToString()
                        && Original.Rows[i]["ACUSECANCELADO"].ToString() == Original.Rows[x]["ACUSECANCELADO"].ToString()
                        && Original.Rows[i]["ISHPORCENTAJE"].ToString() == Original.Rows[x]["ISHPORCENTAJE"].ToString()
                        && Original.Rows[i]["ISHIMPORTE"].ToString() == Original.Rows[x]["ISHIMPORTE"].ToString())

                        intContador++;
                }
                // A count of 1 is the row matching itself, so only counts above 1 mean a real
                // duplicate. Each copy is imported, so a pair adds two rows.
                if (intContador > 1)
                {
                    duplicados.ImportRow(Original.Rows[i]);
                }
                // The counter is reset before the next outer row is scanned.
                intContador = 0;
            }
            return duplicados;
        }

        /// <summary>
        /// Builds an all-text DataTable from a comma-separated file. The first line gives the
        /// column names, and each later line becomes one row.
        /// </summary>
        public static DataTable ConvertCSVtoDataTable(string strFilePath)
        {
            // The reader is disposed when the table is read or a line fails, so the file is
            // released at once.
            using (StreamReader sr = new StreamReader(strFilePath))
            {
                // The header line is split on every comma, quoted or not. An empty file makes
                // ReadLine return null, and Split then throws. A repeated header name makes
                // Columns.Add throw.
                string[] headers = sr.ReadLine().Split(',');
                DataTable dt = new DataTable();
                foreach (string header in headers)
                {
                    dt.Columns.Add(header);
                }
                while (!sr.EndOfStream)
                {
                    // Splits only on commas followed by an even number of quotes up to the end of
                    // the line, that is, commas outside quoted text. For example, a,"b,c",d gives
                    // three fields: a, "b,c" with its quotes kept, and d.
                    string[] fields = Regex.Split(sr.ReadLine(), ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");
                    DataRow dr = dt.NewRow();
                    // Fields are taken by header position. A line with fewer fields than headers
                    // throws, and extra fields are ignored.
                    for (int i = 0; i < headers.Length; i++)
                    {
                        dr[i] = fields[i];
                    }
                    dt.Rows.Add(dr);
                }
                return dt;
            }
        }

        /// <summary>
        /// Shows the stored XML of exactly one checked row in the xANV100010 viewer. The XML is
        /// looked up by the row's UUID.
        /// </summary>
        private void VerXMLbarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                Cursor = Cursors.WaitCursor;
                try
                {
                    if (TempGridCheckMarkSelection != null && TempGridCheckMarkSelection.SelectedCount == 1)
                    {
                        using (xANV100010 verXMLform = new xANV100010())
                        {
                            CLS_gMaestraInfo gMaestra = new CLS_gMaestraInfo();
                            // Values are read straight from the grid's DataRowView instead of
                            // through GetSelectedMaestra, so rows that hold only placeholder text
                            // can still be checked here.
                            gMaestra.RazonSocialEmisor = ((System.Data.DataRowView)TempGridCheckMarkSelection.GetSelectedRow(0)).Row["RAZONSOCIALEMISOR"].ToString();
                            gMaestra.uuid = ((System.Data.DataRowView)TempGridCheckMarkSelection.GetSelectedRow(0)).Row["UUID"].ToString();
                            // These two exact emitter-name texts mark rows that have no XML behind
                            // them. Both lead to the same error.
                            if (gMaestra.RazonSocialEmisor == "No se encontro el UUID")
                            {
                                throw new Exception("El registro seleccionado no contiene el XML.");
                            }
                            if (gMaestra.RazonSocialEmisor == "No se encontro el RFC")
                            {
                                throw new Exception("El registro seleccionado no contiene el XML.");
                            }
                            // GetGenericXML is keyed by UUID, not by record ID.
                            gMaestra.XML = CurrentSettings.m_gMaestraBAL.GetGenericXML(gMaestra.uuid);
                            // The trimmed comparison also treats XML that is only whitespace as
                            // missing.
                            if (string.IsNullOrEmpty(gMaestra.XML) || string.Compare(gMaestra.XML.Trim(), string.Empty, true) == 0)
                                throw new Exception("El registro seleccionado no contiene el XML. Algunas ocaciones el SAT no regresa el XML verifique el UUID seleccionado en el portal de contribuyente del SAT.");
                            // The viewer receives a record with only the emitter name, UUID and
                            // XML set.
                            verXMLform.gMaestraInfo = gMaestra;
                            verXMLform.ShowDialog();
                        }
                    }
                    else
                    {
                        // Zero or several checked rows both end here. The catch shows the message
                        // with its stack trace.
                        throw new Exception("Solo debe seleccionar un xml para poder visualizarlo.");
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                finally
                {
                    bEnableEvents = true;
                    Cursor = Cursors.Default;
                    TempGridCheckMarkSelection.ClearSelection();
                }
            }
        }

        /// <summary>
        /// Shows the cancellation acknowledgement of one checked, cancelled document in the same
        /// xANV100010 viewer used for XML.
        /// </summary>
        private void VerACBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                Cursor = Cursors.WaitCursor;
                try
                {
                    if (TempGridCheckMarkSelection != null && TempGridCheckMarkSelection.SelectedCount == 1)
                    {
                        using (xANV100010 verACform = new xANV100010())
                        {
                            // If the row has no document (no ID), this is null and the next line
                            // throws into the catch.
                            CLS_gMaestraInfo gMaestra = GetSelectedMaestra(0);
                           // Documents not marked cancelled only get a notice, and the viewer is
                           // not opened.
                           if(gMaestra.Cancelado==false)
                            {
                                MessageBox.Show("Este comprobante no está cancelado");
                            }
                            else {
                                // The acknowledgement is loaded by record ID. A null or empty
                                // result shows a notice instead of the viewer.
                                String acuse = CurrentSettings.m_gMaestraBAL.GetAcuseCancelado(gMaestra.ID);
                                if (string.IsNullOrEmpty(acuse))
                                {
                                    MessageBox.Show(String.Format("Este comprobante no tiene Acuse de Cancelación.{0}Verifique si el comprobante fue Importado de Facturak a Guardata", Environment.NewLine));
                                }
                                else {
                                    // Whitespace between tags is removed before display. For
                                    // example, "<a>\n  <b/>" becomes "<a><b/>".
                                    acuse = Regex.Replace(acuse, ">\\s+<", "><");
                                    // The acknowledgement is placed in the XML property so the
                                    // viewer shows it as it shows a document's XML.
                                    gMaestra.XML = acuse;
                                    verACform.gMaestraInfo = gMaestra;
                                    verACform.ShowDialog();
                                }
                            }
                         
                        }
                    }
                    else
                    {
                        throw new Exception("Solo debe seleccionar un xml para poder visualizarlo.");
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                finally
                {
                    bEnableEvents = true;
                    Cursor = Cursors.Default;
                    TempGridCheckMarkSelection.ClearSelection();
                }
            }
        }
    }
}
