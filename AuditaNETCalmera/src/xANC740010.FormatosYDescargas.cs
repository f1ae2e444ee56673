/*
 * Four ribbon button handlers of a partial form act on the rows checked in the grid's check-mark
 * selection, reading each row's ID, ORIGEN, RAZONSOCIALEMISOR, TOTAL, TIPOCAMBIO, VERSION, both
 * RFC columns and UUID. One prints a report for the checked invoices. One opens the stored PDF of
 * a single record, or attaches a new one. One writes each record's XML to a chosen folder. One
 * writes one PDF per record, either from the stored attachment or by exporting a Crystal Reports
 * document. Before printing or exporting, a QR code is inserted for the record, and it is deleted
 * afterwards. Rows with one of two marker texts in RazonSocialEmisor are counted as problems, rows
 * with ID 0 are skipped, and the counts feed a closing message box.
 */
#region

using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.MINETRA.WinForms.eBook;
using LORVAVEX.PROCNASA.BusinessLayer;

#endregion

namespace AuditaNETCalmera.Forms {
    public partial class xANC740010 : LORVAVEX.MINETRA.WinForms.eBookGeneralRibbonForm {
        /// <summary>
        ///     Boton para imprimer el PrintFormat.
        /// </summary>
        /// <param name="sender">Source.</param>
        /// <param name="e">Args.</param>
        private void VerPrintFormatBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // bEnableEvents works as a re-entrancy guard. It is set to false on entry and restored
            // in finally, so while this runs, a click on any handler here that checks the flag
            // does nothing.
            if (bEnableEvents) {
                bEnableEvents = false;
                Cursor = Cursors.WaitCursor;
                // The two counters split the rows that cannot be printed. Errors are rows carrying
                // a marker text. Warnings are rows whose invoice is missing or has no seal. Only
                // their sum is shown to the user.
                Int32 totalFilesError = 0;
                Int32 totalFilesWarning = 0;
                try {
                    // With a null or empty selection the handler does nothing and shows no
                    // message.
                    if (TempGridCheckMarkSelection != null && TempGridCheckMarkSelection.SelectedCount > 0) {
                        // A single info object is reused for every row, and each pass overwrites
                        // its fields.
                        var ComprobanteRow = new CLS_gMaestraInfo();
                        // Only the first checked row's ORIGEN chooses the report, so a whole batch
                        // is printed with the layout picked by row 0.
                        ComprobanteRow.Origen = (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(0)).Row["ORIGEN"]).ToString();

                        Int32 Id = 0;
                        Double TC = 0;
                        String Version = "";

                        var BQRCode = new CLS_QRCodeBAL();
                        var oComprobanteInfo = new CLS_gComprobanteInfo();

                        var reportBAL = new CLS_ReportBAL();

                        // The comparison trims ORIGEN but is otherwise exact. Any value other than
                        // this text uses the comprobante report.
                        if (ComprobanteRow.Origen.Trim() == "Recibos de Nómina") {
                            ReportInfo = reportBAL.GetReport(CurrentSettings.ReportNamegRecibos);
                        }
                        else {
                            ReportInfo = reportBAL.GetReport(CurrentSettings.ReportNamegComprobante);
                        }

                        // ReportInfo is a form-level member, so the report chosen here stays
                        // assigned after the handler returns.
                        if (ReportInfo == null) {
                            throw new Exception("No se ha encontrado el reporte.");
                        }

                        // valoresReporte ends up holding at most one element, the comma-joined id
                        // list, which becomes the report's parameter values.
                        var valoresReporte = new ArrayList();
                        String ids = string.Empty;
                        try {
                            for (int i = 0; i < TempGridCheckMarkSelection.SelectedCount; i++) {
                                // TryParse writes 0 to Id when the ID text does not parse, so such
                                // a row is skipped by the ID == 0 check below.
                                if (Int32.TryParse(((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["ID"].ToString(), out Id)) { }

                                ComprobanteRow.Origen = (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["ORIGEN"]).ToString();
                                ComprobanteRow.RazonSocialEmisor = (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["RAZONSOCIALEMISOR"]).ToString();

                                ComprobanteRow.ID = Id;
                                ComprobanteRow.Total = Convert.ToDouble((((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["TOTAL"]).ToString());

                                // A DBNull exchange rate becomes 0 and a DBNull version becomes an
                                // empty string. Both are passed to the QR code builder as they
                                // are.
                                if (TempGridCheckMarkSelection.GetSelectedRow(i) != null) {
                                    if (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["TIPOCAMBIO"] != DBNull.Value) {
                                        TC = Convert.ToDouble((((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["TIPOCAMBIO"]).ToString());
                                    }
                                    else {
                                        TC = 0;
                                    }
                                }

                                if (TempGridCheckMarkSelection.GetSelectedRow(i) != null) {
                                    if (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["VERSION"] != DBNull.Value) {
                                        Version = (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["VERSION"]).ToString();
                                    }
                                    else {
                                        Version = "";
                                    }
                                }

                                ComprobanteRow.TipoDeCambio = TC;
                                ComprobanteRow.VersionCFDI = Version;

                                ComprobanteRow.RFCEmisor = (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["RFCEMISOR"]).ToString();
                                ComprobanteRow.RFCReceptor = (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["RFCRECEPTOR"]).ToString();
                                ComprobanteRow.uuid = (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["UUID"]).ToString();

                                // A marker text in RazonSocialEmisor counts the row as an error,
                                // and its invoice is never fetched.
                                if (ComprobanteRow.RazonSocialEmisor == "No se encontro el UUID") {
                                    totalFilesError++;
                                }
                                else if (ComprobanteRow.RazonSocialEmisor == "No se encontro el RFC") {
                                    totalFilesError++;
                                }
                                else {
                                    // Rows with ID 0 are skipped without being counted, so they
                                    // add to neither total and never appear in the message.
                                    if (ComprobanteRow.ID == 0) {
                                        continue;
                                    }

                                    // GetEntityObject can return null. The ?. in the following
                                    // test sends that case to the warning branch, the same as an
                                    // empty seal.
                                    oComprobanteInfo = CurrentSettings.ComprobanteBAL.GetEntityObject(ComprobanteRow.ID);
                                    // Only invoices with a seal are printed, because the QR code is
                                    // built from it; rows without one, or without an invoice, count as
                                    // warnings.
                                    if (!string.IsNullOrEmpty(oComprobanteInfo?.SelloCFD)) {
                                        // ids grows in selection order. For example, printable
                                        // rows 7 and then 12 give "7" and then "7,12".
                                        if (string.IsNullOrEmpty(ids)) {
                                            ids = ComprobanteRow.ID.ToString();
                                        }
                                        else {
                                            ids = string.Format("{0},{1}", ids, ComprobanteRow.ID);
                                        }
                                        if (oComprobanteInfo != null) {
                                            // The QR code is stored under BookId and the row's ID.
                                            // It is built from the total, exchange rate, version,
                                            // seal, both RFCs and UUID, and it must exist before
                                            // PerformReport runs.
                                            BQRCode.BuildAndInsertQRCode(BookId, ComprobanteRow.ID, ComprobanteRow.Total, ComprobanteRow.TipoDeCambio, ComprobanteRow.VersionCFDI, oComprobanteInfo.SelloCFD, ComprobanteRow.RFCEmisor, ComprobanteRow.RFCReceptor, ComprobanteRow.uuid, 2);
                                        }
                                    }
                                    else if (string.IsNullOrEmpty(oComprobanteInfo?.SelloCFD)) {
                                        totalFilesWarning++;
                                    }
                                }
                            }

                            // The list is added only when non-empty, so valoresReporte stays empty
                            // when nothing printable was found.
                            if (!string.IsNullOrEmpty(ids)) {
                                valoresReporte.Add(ids);
                            }

                            // This message comes before the report runs. For example, 1 error and
                            // 2 warnings give "No se puede visualizar 3 archivos.", while a total
                            // of 0 gives no message.
                            var totalFiles = totalFilesError + totalFilesWarning;
                            if (totalFiles == 1) {
                                MessageBox.Show(" No se puede visualizar 1 archivo.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                            if (totalFiles > 1) {
                                MessageBox.Show(" No se puede visualizar " + totalFiles + " archivos.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                            // With no printable rows the report is not run.
                            if (!string.IsNullOrEmpty(ids)) {
                                var report = new CLS_Report();
                                // PerformReport receives the report id, the single-element list of
                                // ids, and 0.
                                report.PerformReport(ReportInfo.Id, valoresReporte, 0);
                            }
                        }
                        finally {
                            // The QR codes inserted for the id list are deleted once the report
                            // has run, or when a row or the report fails.
                            if (!string.IsNullOrEmpty(ids)) {
                                BQRCode.DeleteQRCode(BookId, ids);
                            }
                        }

                        // This line is reached only when no exception was thrown. After a failure
                        // the checked rows stay checked.
                        TempGridCheckMarkSelection.ClearSelection();
                    }
                }
                catch (Exception ex) {
                    // Both the exception message and its stack trace are shown to the user.
                    MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                finally {
                    bEnableEvents = true;
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        ///     Boton para vizualiar el documento del PDF.
        /// </summary>
        /// <param name="sender">Source.</param>
        /// <param name="e">Args.</param>
        private void VerPDFBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // The same bEnableEvents guard and wait cursor are used as in the print handler.
            if (bEnableEvents) {
                bEnableEvents = false;
                Cursor = Cursors.WaitCursor;

                try {
                    // A null selection and an empty one give the same message. More than one
                    // checked row gives a separate message, so exactly one row is required.
                    if (TempGridCheckMarkSelection == null) {
                        throw new Exception("Debe seleccionar al menos un comprobante");
                    }

                    if (TempGridCheckMarkSelection.SelectedCount == 0) {
                        throw new Exception("Debe seleccionar al menos un comprobante");
                    }

                    if (TempGridCheckMarkSelection.SelectedCount != 1) {
                        throw new Exception("Solamente se puede seleccionar un comprobante");
                    }

                    // If the selected row has no document (no ID) this is null, and the
                    // user sees "El comprobante no existe".
                    var comprobante = GetSelectedMaestra(0);
                    if (comprobante == null) {
                        throw new Exception("El comprobante no existe");
                    }

                    // IdPDF > 0 means a PDF attachment is linked. A value of 0 or less leads to
                    // the offer to attach one.
                    if (comprobante.IdPDF > 0) {
                        var fileAttachInfo = new CLS_FileAttachInfo();
                        var fileattach = new CLS_FileAttach();
                        // This loads the attachment record by its id, including its FileName and
                        // its bytes in FileData.
                        fileAttachInfo = fileattach.GetFileAttach(comprobante.IdPDF, true);
                        if (fileAttachInfo == null) {
                            throw new Exception("No se puede obtener el archivo adjunto");
                        }

                        // The copy is written under a Temp folder beside the executable, which is
                        // created on first use, and it keeps the attachment's stored FileName.
                        String tempFolder = Path.Combine(Application.StartupPath, "Temp");
                        if (!Directory.Exists(tempFolder)) {
                            Directory.CreateDirectory(tempFolder);
                        }

                        String tempFile = Path.Combine(tempFolder, fileAttachInfo.FileName);
                        CLS_FileAccess.WriteFile(tempFile, fileAttachInfo.FileData);

                        // Only FileName is set, so opening the PDF relies on the shell starting
                        // whichever viewer is associated with the file.
                        var procInfo = new Process();
                        procInfo.StartInfo.FileName = tempFile;
                        // Start gives false when a viewer that is already running takes the file
                        // over; then there is no process to wait for.
                        bool procStarted = procInfo.Start();
                        // These sleeps and WaitForExit all run on the UI thread. The form does not
                        // respond for at least six seconds, and when a process was started, until
                        // the viewer closes.
                        System.Threading.Thread.Sleep(3000);
                        if (procStarted) procInfo.WaitForExit();
                        System.Threading.Thread.Sleep(3000);
                        // Cuando se termina de ver el attachment lo borramos.
                        try {
                            // Any error while deleting is ignored, and the temporary copy is left
                            // in place.
                            File.Delete(tempFile);
                        }
                        catch { }
                    }
                    else {
                        // Answering No, or cancelling the file dialog, ends the handler with
                        // nothing changed.
                        if (MessageBox.Show("Este documento no tiene un PDF adjunto, ¿desea agregar uno?", "Información", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes) {
                            var openFileDialog = new OpenFileDialog();
                            openFileDialog.Filter = "Pdf files (*.pdf)|*.pdf";
                            openFileDialog.RestoreDirectory = true;

                            if (openFileDialog.ShowDialog() == DialogResult.OK) {
                                var infoFileAttach = new CLS_FileAttachInfo();
                                // The attach object that saves is given the system connection
                                // string explicitly, unlike the one used above for reading.
                                var bFileAttach = new CLS_FileAttach { ConnectionString = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString };

                                // The new attachment is keyed to the record's ID under the program
                                // name "GuardataPDF". It is named from Serie and Folio, so serie
                                // "A" with folio "105" gives "A105.pdf".
                                infoFileAttach.AttachDate = DateTime.Today;
                                infoFileAttach.IdSec = comprobante.ID;
                                infoFileAttach.ProgramSec = "GuardataPDF";
                                infoFileAttach.FileName = String.Format("{0}{1}.pdf", comprobante.Serie, comprobante.Folio);
                                // The whole chosen file is read into memory as the attachment's
                                // data.
                                infoFileAttach.FileData = File.ReadAllBytes(openFileDialog.FileName);
                                infoFileAttach.ContentType = "PDF";

                                // Save returns the new attachment id. Saving it in IdPDF on the
                                // record means the next click takes the IdPDF > 0 branch and opens
                                // it. If the record save throws, the attachment stays stored but
                                // unlinked.
                                int idFileAttach = bFileAttach.Save(infoFileAttach);

                                comprobante.IdPDF = idFileAttach;
                                CurrentSettings.m_gMaestraBAL.Save(comprobante, null, null);
                            }
                        }
                    }
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                finally {
                    bEnableEvents = true;
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        ///     Boton para descargar el documento de XML.
        /// </summary>
        /// <param name="sender">Source.</param>
        /// <param name="e">Args.</param>
        private void DownloadXMLbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // The same guard applies here. This handler never clears the selection, so the checked
            // rows stay checked afterwards.
            if (bEnableEvents) {
                bEnableEvents = false;
                Cursor = Cursors.WaitCursor;

                try {
                    // uuidProblems holds only the most recent failing row's text. When it is set,
                    // it is thrown after the loop, which skips the summary message.
                    String uuidProblems = "";

                    if (TempGridCheckMarkSelection != null && TempGridCheckMarkSelection.SelectedCount > 0) {
                        // The wait form appears before the folder dialog opens, and the finally
                        // block closes it even if the user cancels.
                        if (!splashScreenManager1.IsSplashFormVisible) {
                            splashScreenManager1.ShowWaitForm();
                        }

                        splashScreenManager1.SetWaitFormDescription("Iniciando la exportacion...");

                        string exportDir = "";

                        var fbDialog = new FolderBrowserDialog();

                        // Esta licencia abre el explorador de carpetas en el perfil del usuario
                        if (LORVAVEX.PROCNASA.GLOBAL.CONFIG.LicenseSerial == "CUST-EXMP-LE00-0000") {
                            fbDialog.RootFolder = Environment.SpecialFolder.UserProfile;
                        }

                        // The dialog result is ignored. A cancel leaves SelectedPath empty, so the
                        // loop and the summary are skipped without any message.
                        fbDialog.ShowDialog();

                        exportDir = fbDialog.SelectedPath;

                        // Problemes counts marker rows and SinXML counts rows whose XML came back
                        // empty. TC and Version persist across iterations but are reset for every
                        // row read.
                        var Problemes = 0;
                        var SinXML = 0;
                        var TC = 0.0;
                        String Version = "";
                        Int32 Id = 0;

                        if (!string.IsNullOrEmpty(exportDir)) {
                            for (int j = 0; j < TempGridCheckMarkSelection.SelectedCount; j++) {
                                // A failed parse leaves Id at 0, and the row is skipped further
                                // down.
                                if (Int32.TryParse(((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(j)).Row["ID"].ToString(),
                                    out Id)) { }

                                var gComprobanteInfo = new CLS_gMaestraInfo();
                                gComprobanteInfo.Origen = (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(j)).Row["ORIGEN"]).ToString();
                                gComprobanteInfo.RazonSocialEmisor = (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(j)).Row["RAZONSOCIALEMISOR"]).ToString();

                                gComprobanteInfo.ID = Id;
                                gComprobanteInfo.Total = Convert.ToDouble((((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(j)).Row["TOTAL"]).ToString());

                                if (TempGridCheckMarkSelection.GetSelectedRow(j) != null) {
                                    if (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(j)).Row["TIPOCAMBIO"] != DBNull.Value) {
                                        TC = Convert.ToDouble((((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(j)).Row["TIPOCAMBIO"]).ToString());
                                    }
                                    else {
                                        TC = 0;
                                    }
                                }
                                if (TempGridCheckMarkSelection.GetSelectedRow(j) != null) {
                                    if (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(j)).Row["VERSION"] != DBNull.Value) {
                                        Version = (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(j)).Row["VERSION"]).ToString();
                                    }
                                    else {
                                        Version = "";
                                    }
                                }

                                gComprobanteInfo.TipoDeCambio = TC;
                                gComprobanteInfo.VersionCFDI = Version;

                                gComprobanteInfo.RFCEmisor = (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(j)).Row["RFCEMISOR"]).ToString();
                                gComprobanteInfo.RFCReceptor = (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(j)).Row["RFCRECEPTOR"]).ToString();

                                gComprobanteInfo.uuid = (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(j)).Row["UUID"]).ToString();
                                gComprobanteInfo.Serie = (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(j)).Row["SERIE"]).ToString();
                                gComprobanteInfo.Folio = (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(j)).Row["FOLIO"]).ToString();

                                // gComprobanteInfo was just created, so this test always passes.
                                // The marker texts are checked exactly as in the print handler.
                                if (gComprobanteInfo != null) {
                                    if (gComprobanteInfo.RazonSocialEmisor == "No se encontro el UUID") {
                                        Problemes++;
                                    }
                                    else if (gComprobanteInfo.RazonSocialEmisor == "No se encontro el RFC") {
                                        Problemes++;
                                    }
                                    else {
                                        if (gComprobanteInfo.ID == 0) {
                                            continue;
                                        }

                                        try {
                                            // The caption shows progress as a one-based position,
                                            // for example "Exportando [3 de 10]".
                                            splashScreenManager1.SetWaitFormCaption($"Exportando [{j + 1} de {TempGridCheckMarkSelection.SelectedCount}]");
                                            splashScreenManager1.SetWaitFormDescription($"Exportando [{gComprobanteInfo.uuid}] ...");

                                            // The XML is looked up by the row's UUID, not by its
                                            // ID.
                                            String data = CurrentSettings.m_gMaestraBAL.GetGenericXML(gComprobanteInfo.uuid);
                                            if (!string.IsNullOrEmpty(data)) {
                                                // The regex removes whitespace between adjacent
                                                // tags, so "<a>\n  <b/>" becomes "<a><b/>".
                                                // Whitespace inside text content is kept.
                                                data = Regex.Replace(data, @">\s+<", "><");
                                                // The file name comes from GetMaestraOutputFileName
                                                // under the configured OutputNameFormat, plus
                                                // ".xml". StreamWriter replaces an existing file of
                                                // that name and writes UTF-8 by default.
                                                using (var sw = new StreamWriter(Path.Combine(exportDir, $"{CurrentSettings.m_gMaestraBAL.GetMaestraOutputFileName(gComprobanteInfo, CurrentSettings.OutputNameFormat)}.xml"))) {
                                                    sw.Write(data);
                                                    sw.Close();
                                                }
                                            }
                                            else if (string.IsNullOrEmpty(data)) {
                                                SinXML++;
                                            }
                                        }
                                        catch (Exception ex) {
                                            // An exception on one row does not stop the loop.
                                            // Later rows are still exported, and only the last
                                            // failure's text, including the exception message and
                                            // stack trace, is kept.
                                            uuidProblems = $"La factura con UUID [{gComprobanteInfo.uuid}] no contiene XML. Algunas veces el SAT no devuelve el XML de las facturas. Favor de revisar en el portal de contribuyente del SAT. {ex.Message} {ex.StackTrace}";
                                        }
                                    }
                                }
                            }

                            // Throwing here skips both the close below and the summary. The
                            // finally block closes the wait form instead, and the outer catch
                            // shows only the message.
                            if (!string.IsNullOrEmpty(uuidProblems)) {
                                throw new Exception(uuidProblems);
                            }

                            if (splashScreenManager1.IsSplashFormVisible) {
                                splashScreenManager1.CloseWaitForm();
                            }

                            // For example, 2 marker rows and 1 empty XML give "No se descargaron 3
                            // archivos". Rows skipped for ID 0 are not counted.
                            var totalFiles = Problemes + SinXML;
                            if (totalFiles == 1) {
                                MessageBox.Show("Descarga completada, No se descargo 1 archivo.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                            if (totalFiles > 1) {
                                MessageBox.Show("Descarga completada, No se descargaron " + totalFiles + " archivos.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                            if (totalFiles == 0) {
                                MessageBox.Show("Archivos descargados correctamente.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                }
                catch (Exception ex) {
                    // Unlike the other handlers, only the message text is shown here, without the
                    // stack trace.
                    MessageBox.Show(ex.Message);
                }
                finally {
                    if (splashScreenManager1.IsSplashFormVisible) {
                        splashScreenManager1.CloseWaitForm();
                    }

                    bEnableEvents = true;
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Writes one PDF per checked row into a folder the user picks. The stored attachment is
        /// used when the row has one, otherwise the row's report is exported. Each written row gets
        /// a QR code first, and it is deleted afterwards.
        /// </summary>
        private void DownLoadPDFbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            if (bEnableEvents) {
                bEnableEvents = false;
                // This sets the static Cursor.Current, while the finally block resets the form's
                // own Cursor property.
                Cursor.Current = Cursors.WaitCursor;

                try {
                    if (TempGridCheckMarkSelection != null && TempGridCheckMarkSelection.SelectedCount > 0) {
                        String noPDF = "";
                        Int32 IdDescarga = 0;
                        String Serie = "";
                        String Folio = "";
                        string exportDir = "";

                        var fbDialog = new FolderBrowserDialog();

                        // Here the folder is chosen before the wait form is shown, unlike in the
                        // XML download. A cancel gives an empty path and skips all work without a
                        // message.
                        fbDialog.ShowDialog();

                        exportDir = fbDialog.SelectedPath;

                        var Problemes = 0;
                        var SinXML = 0;
                        var TC = 0.0;
                        String Version = "";
                        Int32 Id = 0;

                        if (!string.IsNullOrEmpty(exportDir)) {
                            if (!splashScreenManager1.IsSplashFormVisible) {
                                splashScreenManager1.ShowWaitForm();
                                splashScreenManager1.SetWaitFormCaption("Exportando PDF");
                                splashScreenManager1.SetWaitFormDescription("...");
                            }

                            // Both report layouts are looked up and loaded once, before the loop,
                            // whatever origins the rows have. A null report info from GetReport
                            // throws at .Id and reaches the outer catch.
                            var bReport = new CLS_ReportBAL();
                            CLS_ReportInfo repInfoComprobante = bReport.GetReport(CurrentSettings.ReportNamegComprobante);
                            CLS_ReportInfo repInfoRecibos = bReport.GetReport(CurrentSettings.ReportNamegRecibos);
                            // GetRPTFilePath resolves each report's .rpt file by its id under the
                            // RPT folder beside the executable.
                            String reportPathRecibos = bReport.GetRPTFilePath(Path.Combine(Application.StartupPath, "RPT"), repInfoRecibos.Id);
                            String reportPathComprobante = bReport.GetRPTFilePath(Path.Combine(Application.StartupPath, "RPT"), repInfoComprobante.Id);

                            // The two loaded documents are reused for every row and are released
                            // in the finally block after the loop.
                            CrystalDecisions.CrystalReports.Engine.ReportDocument oReportRecibos = CLS_Report.LoadRPT(reportPathRecibos, null);
                            CrystalDecisions.CrystalReports.Engine.ReportDocument oReportComprobante = CLS_Report.LoadRPT(reportPathComprobante, null);

                            try {
                                for (int j = 0; j < TempGridCheckMarkSelection.SelectedCount; j++) {
                                    if (Int32.TryParse(((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(j)).Row["ID"].ToString(),
                                        out Id)) { }

                                    // Progress is shown as a one-based count, for example "3 de
                                    // 10".
                                    splashScreenManager1.SetWaitFormDescription(string.Format("{0} de {1}", j + 1, TempGridCheckMarkSelection.SelectedCount));

                                    // Unlike printing, each row gets a fresh info object, and the
                                    // nullable columns below fall back to 0 or empty.
                                    var gComprobanteInfo = new CLS_gMaestraInfo();
                                    gComprobanteInfo.Origen = (((DataRowView) TempGridCheckMarkSelection.GetSelectedRow(j)).Row["ORIGEN"]).ToString();
                                    gComprobanteInfo.RazonSocialEmisor = (((DataRowView) TempGridCheckMarkSelection.GetSelectedRow(j)).Row["RAZONSOCIALEMISOR"]).ToString();

                                    gComprobanteInfo.ID = Id;
                                    gComprobanteInfo.Total = Convert.ToDouble((((DataRowView) TempGridCheckMarkSelection.GetSelectedRow(j)).Row["TOTAL"]).ToString());

                                    if (TempGridCheckMarkSelection.GetSelectedRow(j) != null) {
                                        if (((DataRowView) TempGridCheckMarkSelection.GetSelectedRow(j)).Row["TIPOCAMBIO"] != DBNull.Value) {
                                            TC = Convert.ToDouble((((DataRowView) TempGridCheckMarkSelection.GetSelectedRow(j)).Row["TIPOCAMBIO"]).ToString());
                                        }
                                        else {
                                            TC = 0;
                                        }
                                    }
                                    if (TempGridCheckMarkSelection.GetSelectedRow(j) != null) {
                                        if (((DataRowView) TempGridCheckMarkSelection.GetSelectedRow(j)).Row["VERSION"] != DBNull.Value) {
                                            Version = (((DataRowView) TempGridCheckMarkSelection.GetSelectedRow(j)).Row["VERSION"]).ToString();
                                        }
                                        else {
                                            Version = "";
                                        }
                                    }

                                    gComprobanteInfo.TipoDeCambio = TC;
                                    gComprobanteInfo.VersionCFDI = Version;

                                    gComprobanteInfo.RFCEmisor = (((DataRowView) TempGridCheckMarkSelection.GetSelectedRow(j)).Row["RFCEMISOR"]).ToString();
                                    gComprobanteInfo.RFCReceptor = (((DataRowView) TempGridCheckMarkSelection.GetSelectedRow(j)).Row["RFCRECEPTOR"]).ToString();
                                    gComprobanteInfo.uuid = (((DataRowView) TempGridCheckMarkSelection.GetSelectedRow(j)).Row["UUID"]).ToString();

                                    // A DBNull IDPDF, SERIE or FOLIO becomes 0 or empty. These
                                    // values decide whether a stored PDF is used and feed the
                                    // output file name.
                                    if (TempGridCheckMarkSelection.GetSelectedRow(j) != null) {
                                        if (((DataRowView) TempGridCheckMarkSelection.GetSelectedRow(j)).Row["IDPDF"] != DBNull.Value) {
                                            IdDescarga = Convert.ToInt32((((DataRowView) TempGridCheckMarkSelection.GetSelectedRow(j)).Row["IDPDF"]).ToString());
                                        }
                                        else {
                                            IdDescarga = 0;
                                        }
                                    }
                                    if (TempGridCheckMarkSelection.GetSelectedRow(j) != null) {
                                        if (((DataRowView) TempGridCheckMarkSelection.GetSelectedRow(j)).Row["SERIE"] != DBNull.Value) {
                                            Serie = (((DataRowView) TempGridCheckMarkSelection.GetSelectedRow(j)).Row["SERIE"]).ToString();
                                        }
                                        else {
                                            Serie = "";
                                        }
                                    }
                                    if (TempGridCheckMarkSelection.GetSelectedRow(j) != null) {
                                        if (((DataRowView) TempGridCheckMarkSelection.GetSelectedRow(j)).Row["FOLIO"] != DBNull.Value) {
                                            Folio = (((DataRowView) TempGridCheckMarkSelection.GetSelectedRow(j)).Row["FOLIO"]).ToString();
                                        }
                                        else {
                                            Folio = "";
                                        }
                                    }

                                    gComprobanteInfo.IdPDF = IdDescarga;
                                    gComprobanteInfo.Serie = Serie;
                                    gComprobanteInfo.Folio = Folio;

                                    // The output name is built before the row is classified, so
                                    // marker rows and rows that are skipped also get a name, but
                                    // nothing is written for them.
                                    String namePDFFile = $"{CurrentSettings.m_gMaestraBAL.GetMaestraOutputFileName(gComprobanteInfo, CurrentSettings.OutputNameFormat)}.PDF";

                                    String pdfExportPath = Path.Combine(exportDir, namePDFFile);


                                    var BQRCode = new CLS_QRCodeBAL();
                                    var oComprobanteInfo = new CLS_gComprobanteInfo();


                                    // Either marker text counts the row as a problem, and its
                                    // invoice is not fetched.
                                    if (gComprobanteInfo.RazonSocialEmisor == "No se encontro el RFC") {
                                        Problemes++;
                                    }
                                    else {
                                        if (gComprobanteInfo.RazonSocialEmisor == "No se encontro el UUID") {
                                            Problemes++;
                                        }
                                        else {
                                            // A row with ID 0, including one whose ID failed to
                                            // parse, is skipped without being counted.
                                            if (gComprobanteInfo.ID == 0) {
                                                continue;
                                            }

                                            // Only invoices that exist and carry a seal produce a
                                            // file. A missing invoice or an empty seal adds to
                                            // SinXML.
                                            oComprobanteInfo = CurrentSettings.ComprobanteBAL.GetEntityObject(gComprobanteInfo.ID);
                                            if (oComprobanteInfo != null) {
                                                if (!string.IsNullOrEmpty(oComprobanteInfo.SelloCFD)) {
                                                    if (oComprobanteInfo != null)
                                                        BQRCode.BuildAndInsertQRCode(BookId, gComprobanteInfo.ID, gComprobanteInfo.Total, gComprobanteInfo.TipoDeCambio, gComprobanteInfo.VersionCFDI, oComprobanteInfo.SelloCFD, gComprobanteInfo.RFCEmisor, gComprobanteInfo.RFCReceptor, gComprobanteInfo.uuid, 2);

                                                    // A stored attachment takes precedence over
                                                    // exporting. If the attachment cannot be loaded
                                                    // (null, or Id 0), no file is written and the row is
                                                    // not counted.
                                                    if (gComprobanteInfo.IdPDF > 0) {
                                                        var fileAttachInfo = new CLS_FileAttachInfo();
                                                        var fileattach = new CLS_FileAttach();
                                                        fileAttachInfo = fileattach.GetFileAttach(gComprobanteInfo.IdPDF, true);
                                                        if (fileAttachInfo != null && fileAttachInfo.Id > 0) {
                                                            CLS_FileAccess.WriteFile(pdfExportPath, fileAttachInfo.FileData);
                                                            // A log entry is written only for files copied from
                                                            // a stored attachment, not for exported reports. The
                                                            // entry names the file as Serie plus Folio with
                                                            // ".xml".
                                                            CLS_BitacoraBAL.PushBitacora("Descargas de PDF", $"{gComprobanteInfo.Serie}{gComprobanteInfo.Folio}.xml", "", 0, "Descarga OK", gComprobanteInfo.TipoComprobante, "");
                                                        }
                                                    }
                                                    else {
                                                        // Without an attachment the layout is chosen per row
                                                        // from its own ORIGEN, so, unlike printing, a mixed
                                                        // selection gets a matching layout for each file.
                                                        CrystalDecisions.CrystalReports.Engine.ReportDocument reportDocument = null;

                                                        if (gComprobanteInfo.Origen.Trim() == "Recibos de Nómina") {
                                                            reportDocument = oReportRecibos;
                                                        }
                                                        else {
                                                            reportDocument = oReportComprobante;
                                                        }

                                                        // The parameter holds a single ID, so each exported
                                                        // file contains one invoice. The QR code inserted
                                                        // above is already in place when ExportToDisk runs.
                                                        reportDocument.SetParameterValue("@gMaestraIds", gComprobanteInfo.ID.ToString());
                                                        reportDocument.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, pdfExportPath);
                                                    }

                                                    // The QR code is deleted by this row's single ID. If
                                                    // an exception is thrown earlier in the row, its QR
                                                    // code stays and the loop ends.
                                                    BQRCode.DeleteQRCode(BookId, gComprobanteInfo.ID);
                                                }
                                                else if (string.IsNullOrEmpty(oComprobanteInfo.SelloCFD)) {
                                                    SinXML++;
                                                }
                                            }
                                            else {
                                                SinXML++;
                                            }
                                        }
                                    }
                                }
                            }
                            finally {
                                // Both report documents are released once all rows are done, or
                                // when a row fails.
                                oReportRecibos.Close();
                                oReportRecibos.Dispose();
                                oReportRecibos = null;
                                oReportComprobante.Close();
                                oReportComprobante.Dispose();
                                oReportComprobante = null;
                            }

                                // The summary runs only after both report documents have been
                                // released.
                                if (splashScreenManager1.IsSplashFormVisible) {
                                    splashScreenManager1.CloseWaitForm();
                                }

                                if (!string.IsNullOrEmpty(noPDF)) {
                                    throw new Exception(noPDF);
                                }

                                // For example, 1 problem row and 2 rows without a seal give "No se
                                // descargaron 3 archivos". A total of 0 reports success.
                                var totalFiles = Problemes + SinXML;
                                if (totalFiles == 1) {
                                    MessageBox.Show("Descarga completada, No se descargo 1 archivo.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }

                                if (totalFiles > 1) {
                                    MessageBox.Show("Descarga completada, No se descargaron " + totalFiles + " archivos.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }

                                if (totalFiles == 0) {
                                    MessageBox.Show("Archivos descargados correctamente.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                        }
                    }
                }
                catch (Exception ex) {
                    // Both the message and the stack trace are shown, and the finally block still
                    // runs afterwards.
                    MessageBox.Show(ex.Message + "\n" + ex.StackTrace, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
                finally {
                    // Unlike printing, the selection is cleared in finally, so the checks are
                    // removed after success, cancel or failure alike.
                    if (TempGridCheckMarkSelection != null) {
                        TempGridCheckMarkSelection.ClearSelection();
                    }
                    bEnableEvents = true;
                    Cursor = Cursors.Default;

                    // This closes the wait form if an exception skipped the close after the loop.
                    if (splashScreenManager1.IsSplashFormVisible) {
                        splashScreenManager1.CloseWaitForm();
                    }
                }
            }
        }
    }
}
