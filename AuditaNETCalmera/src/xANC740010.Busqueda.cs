/*
 * Runs a search over a date range for a list of UUID or folio values, typed into a text box or
 * read from a CSV file, and shows the results in grids. The Load handler prepares toolbar
 * visibility, the saved grid layouts, two background callbacks and the loading splash. The search
 * click depends on those objects, so it only works after Load has run. The click builds a
 * one-column table of values and starts SearchDateRange2 on a thread through callback2. That
 * method runs one stored procedure per origin, merges the results, optionally filters duplicates
 * and drops cancelled rows, then reports FINISHED or ERROR back through callback2. The shared flag
 * bEnableEvents stops handlers from running again while one is busy.
 */
using AuditaNETCoreCalmera.EntityObjects;
using DevExpress.XtraBars;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.AuditaNETCoreCalmera.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.MINETRA.WinForms.Common.Classes;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.PROCNASA.Controls;
using LORVAVEX.PROCNASA.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace AuditaNETCalmera.Forms
{
    public partial class xANC740010 : eBookGeneralRibbonForm
    {
        /// <summary>
        /// Evento Load que permite crear el control en el formulario
        /// y adiacional carga la información necesaria para poder realizar
        /// las actividades necesarias.
        /// </summary>
        /// <remarks>No recibe argumentos</remarks>

        #region Events
        private void xANC740010_Load(object sender, EventArgs e)
        {
            // The handler does nothing unless bEnableEvents is true, and it clears the flag while
            // it works so other guarded handlers stay idle; the finally block sets it back even
            // when loading fails.
            if (bEnableEvents)
            {
                bEnableEvents = false;

                try
                {
                    this.m_IsCancelledVisible = false;
                    ExportarEspiritbarButtonItem.Visibility = BarItemVisibility.Never;
                    TrabajadoresEspiritbarButtonItem.Visibility = BarItemVisibility.Never;
                    // The SINF button is only made visible here; when SesionId is zero or negative
                    // its visibility is left as it already was.
                    if (SesionId > 0)
                        SelectSINFBarButtonItem.Visibility = BarItemVisibility.Always;
                    SetProgramMessage("Cargando información");
                    // The check-box row selector wraps ImportGrid1View, so it must be created
                    // before any layout is restored onto that view.
                    TempGridCheckMarkSelection = new GridCheckBoxRowSelector(this.ImportGrid1View);
                    this.FormNameBarStaticItem.Caption = this.Name;

                    //Cargar la fecha actual
                    this.loadActualDate();
                    this.habilitaControles();


                    this.LoadUserPermissions();

                    // Each origin gets a layout file on first run. Clientes and Proveedores are
                    // saved from the view as it stands at this point, while Recibos de Nómina is
                    // first loaded from the embedded Recibo resource. The empty catch lets the
                    // form finish loading even if any layout step fails.
                    try
                    {
                        var layout = new CLS_xtraGridControl();
                        if (!File.Exists(this.GetPathFileLayout("Clientes")))
                            layout.SaveDevexpressLayout(this.GetNameLayout("Clientes"), this.ImportGrid1View);

                        if (!File.Exists(this.GetPathFileLayout("Proveedores")))
                            layout.SaveDevexpressLayout(this.GetNameLayout("Proveedores"), this.ImportGrid1View);

                        if (!File.Exists(this.GetPathFileLayout("Recibos de Nómina")))
                        {
                            // Restoring the resource replaces the view's columns, which is why
                            // Clientes is restored afterwards.
                            MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(Properties.Resources.Recibo));
                            memoryStream.Seek(0, SeekOrigin.Begin);
                            ImportGrid1View.RestoreLayoutFromStream(memoryStream);
                            layout.SaveDevexpressLayout(this.GetNameLayout("Recibos de Nómina"), this.ImportGrid1View);
                        }

                        // Restoring Clientes last leaves the grid in the Clientes layout whatever
                        // the Recibo resource did to it.
                        this.RestoreDevexpressLayout(this.GetNameLayout("Clientes"), this.ImportGrid1View);
                    }
                    catch { }

                    this.LoadSettingsSatellite();

                    // callback has only the empty Callback_GralCallBack as its handler. callback2
                    // carries the search results. Both, and LoadingSplash, must exist before the
                    // search button is clicked, or the click fails on a null reference and shows
                    // it in its message box.
                    callback = new CLS_BackgroundCallBack();
                    callback.GralCallBack += new EventHandler<CLS_BackgroundResponse>(Callback_GralCallBack);

                    callback2 = new CLS_BackgroundCallBack();
                    callback2.GralCallBack += new EventHandler<CLS_BackgroundResponse>(Callback_GralCallBack2);

                    LoadingSplash = new CTRL_LoadingSplash(this);
                }
                catch (Exception err)
                {
                    // Any failure in the steps above is shown with its stack trace, and the form
                    // stays open.
                    MessageBox.Show(err.Message + Environment.NewLine + err.StackTrace,
                        "Información",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                }
                finally
                {
                    bEnableEvents = true;
                    SetProgramMessage();
                }
            }
        }

        private void xANC740010_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                // The satellite code saved with the layout is the integer value of the enum
                // written as text.
                string satelite = "";
                try
                {
                    // satelite stays empty when the satellite is neither GUARDATA nor AUDITANET.
                    // Only the Clientes layout is saved when the form closes.
                    if (CurrentSettings.SatelliteName == "GUARDATA")
                    {
                        satelite = ((int)SatelliteType.Guardata).ToString();
                    }

                    if (CurrentSettings.SatelliteName == "AUDITANET")
                    {
                        satelite = ((int)SatelliteType.AuditaNet).ToString();
                    }

                    var layout = new CLS_xtraGridControl();
                    // Unlike Load, this overload also receives the satellite code, so the saved
                    // Clientes layout is tied to GUARDATA, AUDITANET or the empty code.
                    layout.SaveDevexpressLayout(this.GetNameLayout("Clientes"), satelite, this.ImportGrid1View);

                    // The wait cursor is set after the save, and the finally block resets it
                    // straight away.
                    this.Cursor = Cursors.WaitCursor;
                }
                catch (Exception err)
                {
                    // e.Cancel is never set, so the form still closes after this message when
                    // saving fails.
                    MessageBox.Show(err.Message + Environment.NewLine + err.StackTrace,
                           "Información",
                           MessageBoxButtons.OK,
                           MessageBoxIcon.Asterisk);
                }
                finally
                {
                    bEnableEvents = true;
                    this.Cursor = Cursors.Default;
                    SetProgramMessage();
                }
            }
        }
        #endregion

        #region Buttons
        private void SearchSimpleButton_Click(object sender, EventArgs e)   // Busqueda
        {
            // Guard against re-entry: a second click while bEnableEvents is false is ignored.
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    // The previous results are cleared at once, even when the search later stops
                    // at the file dialog or at an empty list.
                    this.ImportGrid2Control1.DataSource = null;
                    // A new search starts only if callback's thread has never been created or has
                    // finished; otherwise the click does nothing further.
                    if (callback.ThreadToRun == null || callback.ThreadToRun.IsAlive == false)
                    {
                        Cursor = Cursors.WaitCursor;
                        // DoEvents lets the wait cursor appear before the dialogs and parsing
                        // below run.
                        Application.DoEvents();

                        // The start date is read from FechaInicialDateEdit and the end date from
                        // FechaFinalDateEdit. Both are reformatted as yyyy-MM-dd, for example
                        // 2024-03-01, before being passed on.
                        if (!DateTime.TryParse(FechaInicialDateEdit.Text, out LastDateInit))
                        {
                            // DateTime.TryParse uses the current culture. The exception is caught
                            // below, which shows the message and re-enables events.
                            throw new Exception("La fecha inicial no tien un formato valido");
                        }
                        if (!DateTime.TryParse(FechaFinalDateEdit.Text, out LastDateEnd))
                        {
                            throw new Exception("La fecha final no tien un formato valido");
                        }
                        fechainicial = LastDateInit.ToString("yyyy-MM-dd");
                        fechafinal = LastDateEnd.ToString("yyyy-MM-dd");

                        // Split returns at least one element, so empty text still gives a single
                        // empty value and the loop below adds one blank row.
                        ListaValores = textBoxListaEFC.Text.Split(stringSeparators, StringSplitOptions.None);
                        #region Carga de DataTable
                        // _RFCs is sized to the number of split values and is passed on unchanged
                        // as _RFCs2 in the UUID and FOLIO branches.
                        string[] _RFCs = new string[ListaValores.Length];
                        List<string> listDistinct = new List<string>();
                        int numberCases = 0;
                        int i = 0;

                        DataTable ValoresTemp = new DataTable();
                        // The single column Valor is the shape of the table later sent as
                        // @TablaVal.
                        ValoresTemp.Columns.Add("Valor");

                        if (ListaValores.Length > 0)
                        {
                            foreach (var Valor in ListaValores)
                            {
                                ValoresTemp.Rows.Add(Valor.Trim());
                                i++;

                                if (i == 1)
                                {
                                    // valores takes the form ('A') ,('B') ,('C'), with each
                                    // trimmed value in quotes and parentheses and the values
                                    // joined by a comma.
                                    valores = "('" + Valor.Trim() + "')";
                                }
                                else
                                {
                                    valores = valores + " ,('" + Valor.Trim() + "')";
                                }

                                // listDistinct keeps each trimmed value once, in first-seen order,
                                // and an empty value counts as one entry.
                                if (!listDistinct.Contains(Valor.Trim()))
                                {
                                    listDistinct.Add(Valor.Trim());
                                }
                            }
                        }

                        DataRow row;
                        // Only a trailing blank left after another value is dropped; a list made
                        // of a single blank keeps its one row.
                        if (ValoresTemp.Rows.Count > 1 && ValoresTemp.Rows[ValoresTemp.Rows.Count - 1]["Valor"].ToString() == "")
                        {
                            row = ValoresTemp.Rows[ValoresTemp.Rows.Count - 1];
                            ValoresTemp.Rows.Remove(row);
                        }

                        // After the trailing blank is removed, the first remaining empty value is
                        // kept and later empty values are removed. Removing a row shifts the
                        // following rows down, so index steps back to look at the row that moved in.
                        for (int index = 0; index < ValoresTemp.Rows.Count; index++)
                        {
                            // Example: values A, blank, B, blank, blank lose the trailing blank
                            // first; this loop then keeps the blank at index 1 and removes the one
                            // at index 3, leaving A, blank, B.
                            if (ValoresTemp.Rows[index]["Valor"].ToString() == "")
                            {

                                if (numberCases == 0)
                                {
                                    numberCases = 1;
                                }
                                else
                                {
                                    row = ValoresTemp.Rows[index];
                                    ValoresTemp.Rows.Remove(row);
                                    index--;
                                }
                            }
                        }

                        // In the CSV modes the typed list is ignored and Valores comes from the
                        // chosen file. If the dialog is cancelled, no search runs.
                        if (BusquedaPorcomboBoxEdit.Text.ToUpper() == "UUID CSV")
                        {
                            string filePath = string.Empty;
                            using (OpenFileDialog openFileDialog = new OpenFileDialog())
                            {
                                openFileDialog.InitialDirectory = "c:\\";
                                openFileDialog.Filter = "CSV Files (*.csv)|*.csv";
                                openFileDialog.FilterIndex = 2;
                                openFileDialog.RestoreDirectory = true;

                                // The same dialog is used for UUID CSV and FOLIO CSV; only the
                                // selected mode, which is passed on as @BusquedaPor, differs. The
                                // duplicate warning is not applied to file input.
                                if (openFileDialog.ShowDialog() == DialogResult.OK)
                                {
                                    //Get the path of specified file
                                    filePath = openFileDialog.FileName;
                                    Valores = ConvertCSVtoDataTable(filePath);
                                }
                                else
                                {
                                    // Cancelling has to restore the flag and cursor here because
                                    // the catch block, which does so on errors, is not reached on
                                    // a return.
                                    bEnableEvents = true;
                                    this.Cursor = Cursors.Default;
                                    return;
                                }
                            }
                        }
                        else if (BusquedaPorcomboBoxEdit.Text.ToUpper() == "FOLIO CSV")
                        {
                            string filePath = string.Empty;
                            using (OpenFileDialog openFileDialog = new OpenFileDialog())
                            {
                                openFileDialog.InitialDirectory = "c:\\";
                                openFileDialog.Filter = "CSV Files (*.csv)|*.csv";
                                openFileDialog.FilterIndex = 2;
                                openFileDialog.RestoreDirectory = true;

                                if (openFileDialog.ShowDialog() == DialogResult.OK)
                                {
                                    //Get the path of specified file
                                    filePath = openFileDialog.FileName;
                                    Valores = ConvertCSVtoDataTable(filePath);
                                }
                                else
                                {
                                    bEnableEvents = true;
                                    this.Cursor = Cursors.Default;
                                    return;
                                }
                            }
                        }
                        else if (BusquedaPorcomboBoxEdit.Text.ToUpper() == "UUID" && string.IsNullOrWhiteSpace(textBoxListaEFC.Text))
                        {
                            // A UUID search with blank or whitespace-only text ends quietly with
                            // no message.
                            bEnableEvents = true;
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        else if (BusquedaPorcomboBoxEdit.Text.ToUpper() == "UUID")
                        {
                            // ValoresTemp keeps at most one blank entry, like listDistinct, which
                            // holds each trimmed value once, so only repeated values warn.
                            if (ValoresTemp.Rows.Count > listDistinct.Count)
                            {
                                if (MessageBox.Show("Existen UUID´s repetidos, ¿Desea continuar?", "Información", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                                {
                                    this.Cursor = Cursors.Default;
                                    bEnableEvents = true;
                                    return;
                                }
                            }
                            _RFCs2 = _RFCs;
                            //El DataTable donde guardaremos los resultados
                            Valores = ValoresTemp;
                        }
                        else if (BusquedaPorcomboBoxEdit.Text.ToUpper() == "FOLIO" && string.IsNullOrWhiteSpace(textBoxListaEFC.Text))
                        {
                            bEnableEvents = true;
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        else if (BusquedaPorcomboBoxEdit.Text.ToUpper() == "FOLIO")
                        {
                            if (ValoresTemp.Rows.Count > listDistinct.Count)
                            {
                                if (MessageBox.Show("Existen FOLIOS repetidos, ¿Desea continuar?", "Información", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                                {
                                    this.Cursor = Cursors.Default;
                                    bEnableEvents = true;
                                    return;
                                }
                            }
                            _RFCs2 = _RFCs;
                            //El DataTable donde guardaremos los resultados
                            Valores = ValoresTemp;
                        }
                        #endregion

                        //Variables donde se guardaran los vigentes y cancelados
                        m_gMaestraCancList = new List<CLS_gMaestraInfo>();
                        m_gMaestraVigeList = new List<CLS_gMaestraInfo>();
                        OrigenesConsultados = new List<OrigenStruct>();

                        dtNombresImpuestos = new DataTable();
                        dtFacturasImpuestos = new DataTable();

                        // On this path nothing in the method sets bEnableEvents back to true, so
                        // guarded handlers stay idle after the thread starts.
                        bEnableEvents = false;
                        //Splash muestra información en la ventana
                        LoadingSplash.Show("Espere un momento", "Cargando comprobantes...");
                        // origenes is the label's text, a comma-separated list of origin names.
                        // Each name is split and has its single quotes removed in
                        // SearchDateRange2.
                        string origenes = this.OrigenlabelControl.Text;
                        var CustomCurrentSettings = CurrentSettings;
                        var CustomCurrentSatellite = CurrentSatellite;
                        // This local holds the same list instance as the field just created, so
                        // the background method reads the origin entries through it.
                        var OrigenesConsultados_ = this.OrigenesConsultados;
                        var IsCancelledVisible_ = true;
                        var BusquedaPor_ = BusquedaPorcomboBoxEdit.Text.ToUpper();
                        var VerDuplicados_ = VerDuplicadoscheckBox.Checked;
                        var customAgrupaciones = this.AgrupacionesList;
                        SetProgramMessage("Cargando comprobantes...");
                        // Settings, origins, dates and the search options are copied into locals
                        // before the thread starts, so the lambda captures those values and not the
                        // form fields or controls. The search reports back only through callback2.
                        callback2.RunMethod(new Thread(() => this.SearchDateRange2(origenes,
                            customAgrupaciones, OrigenesConsultados_, CustomCurrentSettings,
                            fechainicial, fechafinal,
                            CustomCurrentSatellite
                            , IsCancelledVisible_
                            , Valores
                            , BusquedaPor_, VerDuplicados_
                            )));
                    }
                }
                catch (Exception err)
                {
                    bEnableEvents = true;
                    this.Cursor = Cursors.Default;
                    MessageBox.Show(err.Message + Environment.NewLine + err.StackTrace,
                              "Información",
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Asterisk);
                }
                finally
                {

                }

            }
        }
        #endregion
        #region Backgrounds
        /// <summary>
        /// Realiza la busqueda del resumen mensual entre 2 fechas ya sea para vigentes o cancelados.
        /// </summary>
        /// <param name="gMaestraBAL"></param>
        /// <param name="Fini"></param>
        /// <param name="Ffin"></param>
        /// <param name="MostrarCancelados"></param>
        /// <param name="Origen"></param>
        private void SearchDateRange(CLS_gMaestraBAL gMaestraBAL, String Fini, String Ffin, Boolean MostrarCancelados, String Origen)
        {

            try
            {
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "FINISHED" });
            }
            catch (Exception e)
            {
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "ERROR", MssgError = String.Format("SearchMonthlySummary: {0}", e.Message) });
            }

        }
        /// <summary>
        /// Runs on the worker thread. Everything it returns goes out as events on callback2:
        /// MESSAGE while querying, then FINISHED with a DataTable in Obj, or ERROR with text
        /// prefixed by SearchData.
        /// </summary>
        private void SearchDateRange2(String origenes,
                                      List<CLS_AgrupacionesInfo> AgrupacionesList,
                                      List<OrigenStruct> OrigenesConsultados,
                                      GeneralSettings CurrentSettings,
                                      String fechainicial, String fechafinal,
                                      SatelliteType CurrentSatellite,
                                      Boolean IsCancelledVisible
                                      , DataTable Valores
                                      , String BusquedaPor, Boolean VerDuplicados
            )
        {
            try
            {
                this.AddOrigen("Clientes");

                this.AddOrigen("Proveedores");

                this.AddOrigen("Recibos de Nómina");

                DataTable datosOrigen = new DataTable();
                DataTable datosAcumulados = new DataTable();
                DataTable dtDuplicados = new DataTable();

                // TipoBusqueda stays empty when the satellite name is neither AUDITANET nor
                // GUARDATA.
                string TipoBusqueda = "";
                var sat = CurrentSettings.SatelliteName;
                if (sat == "AUDITANET")
                {
                    var AuditaNETConfigBal = new CLS_GeneralConfig_BAL();
                    CLS_GeneralConfig_Info ConfigInfo = AuditaNETConfigBal.GetGeneralConfigInfo();
                    #region Validar si la fecha encabezado de cada comprobante es timbrado o Facturacion
                    // Only the exact text Fecha de Facturación picks the billing-date field; any
                    // other value, null included, picks the stamping-date field.
                    if (ConfigInfo.TipoFecha == "Fecha de Facturación")
                    {
                        TipoBusqueda = CurrentSettings.FieldsMaestra.FechaFacturacion;
                    }
                    else
                    {
                        TipoBusqueda = CurrentSettings.FieldsMaestra.FechaTimbrado;
                    }
                    #endregion

                }
                // Each satellite reads the date setting through its own configuration class, but
                // both branches make the same choice.
                if (sat == "GUARDATA")
                {

                    var GeneralConfigBal = new CLS_GeneralConfigBAL();
                    CLS_GeneralConfigInfo ConfigInfo = GeneralConfigBal.GetGeneralConfig();
                    #region Validar si la fecha encabezado de cada comprobante es timbrado o Facturacion
                    if (ConfigInfo.TipoFecha == "Fecha de Facturación")
                    {
                        TipoBusqueda = CurrentSettings.FieldsMaestra.FechaFacturacion;
                    }
                    else
                    {
                        TipoBusqueda = CurrentSettings.FieldsMaestra.FechaTimbrado;
                    }
                    #endregion

                }

                // The header table name is requested from CLS_MAESTRA through the system
                // connection string, using the chosen date field.
                CLS_MAESTRA table = new CLS_MAESTRA() { ConnectionString = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString };
                string tableName = table.GetHeaderTableName(TipoBusqueda);


                // With empty origenes no query runs and datosAcumulados stays a table without
                // columns or rows.
                if (!string.IsNullOrEmpty(origenes))
                {
                    callback2.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "MESSAGE", StrValue = "Obtener información del rango seleccionado..." });
                    // Example: 'Clientes','Proveedores' gives Clientes and Proveedores once the
                    // quotes are removed; a space after the comma would stay in the name and stop
                    // it from matching.
                    string[] origenesarray = origenes.Split(',');
                    for (int i = 0; i < origenesarray.Length; i++)
                    {
                        var origen = origenesarray[i];

                        // An origin is queried only if the list holds an entry with exactly that
                        // name whose Consultado is false; UpdateOrigen is called with that name
                        // before the query.
                        if (OrigenesConsultados.Exists(x => x.Nombre == origen.Replace("'", string.Empty) && x.Consultado == false))
                        {
                            this.UpdateOrigen(origen.Replace("'", string.Empty));

                            var ReportsBal = new CLS_Reports_BAL();

                            System.Collections.Hashtable ParametrosReport = new System.Collections.Hashtable();
                            ParametrosReport.Add("@Origen", origen.Replace("'", string.Empty));
                            ParametrosReport.Add("@BusquedaPor", BusquedaPor);
                            // @USR is the logged-in user's initials, and @TablaVal passes the
                            // whole Valores table as a parameter.
                            ParametrosReport.Add("@USR", LORVAVEX.PROCNASA.GLOBAL.gUsuario.Iniciales);
                            ParametrosReport.Add("@TablaVal", Valores);

                            // CurrentSatellite is compared by its enum value, since names that share
                            // a value make ToString() unreliable. Each branch first ensures its stored
                            // procedure exists, then runs it with a timeout value of 900000.
                            if (CurrentSatellite == SatelliteType.AuditaNET)
                            {
                                ReportsBal.VerifyBusquedaAvanzadaCalmeraSP();
                                datosOrigen = SqlHelper.GetTableFromStoredProcedure("usp_RPT_BUSQUEDAAVANZADATRISA", ParametrosReport, LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString, 900000);
                            }
                            // The two checks are separate ifs rather than else if, so only a
                            // satellite value equal to one of these two enum members runs a query.
                            if (CurrentSatellite == SatelliteType.Guardata)
                            {
                                ReportsBal.VerifyBusquedaAvanzadaCalmeraGuardataSP();
                                datosOrigen = SqlHelper.GetTableFromStoredProcedure("usp_RPT_BUSQUEDAAVANZADATRISAGUARDATA", ParametrosReport, LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString, 900000);
                            }
                            // Results from every origin are accumulated into datosAcumulados. If
                            // neither satellite matches, the datosOrigen table from the
                            // previous pass is merged again.
                            datosAcumulados.Merge(datosOrigen);
                        }

                    }
                }
                // With the duplicates box checked and no rows returned, dtDuplicados is the empty
                // result, so it keeps the result's columns.
                if (VerDuplicados)
                {
                    if (datosAcumulados.Rows.Count > 0)
                    {
                        // FiltrarDuplicados is only called when rows exist. An empty result passes
                        // through as it is, with whatever columns it has.
                        dtDuplicados = FiltrarDuplicados(datosAcumulados);
                    }
                    else
                    {
                        dtDuplicados = datosAcumulados;
                    }
                }
                else
                {
                    dtDuplicados = datosAcumulados;
                }
                // The form field m_IsCancelledVisible chooses the result; Load sets it to false.
                // Exactly one of the two FINISHED events is raised.
                if (m_IsCancelledVisible)
                {
                    callback2.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "FINISHED", Obj = dtDuplicados });
                }
                if (!m_IsCancelledVisible)
                {
                    // Clone copies only the schema, so the filtered table has the same columns and
                    // then receives, through ImportRow, only rows whose CANCELADO is the string 0.
                    DataTable datosSIN_Cancelados = dtDuplicados.Clone();
                    datosSIN_Cancelados.TableName = "dtSINCancelados";
                    // If no origin was queried the table has no CANCELADO column, so this filter
                    // throws and the catch reports ERROR.
                    DataRow[] dtSINCancelados = dtDuplicados.Select("CANCELADO='0'");
                    foreach (DataRow row in dtSINCancelados)
                    {
                        datosSIN_Cancelados.ImportRow(row);
                    }
                    callback2.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "FINISHED", Obj = datosSIN_Cancelados });
                }

            }
            catch (Exception e)
            {
                // Exceptions never leave the thread. They become an ERROR event whose text begins
                // with SearchData.
                callback2.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "ERROR", MssgError = String.Format("SearchData: {0}", e.Message) });
            }
        }
        /// <summary>
        /// Empty handler attached to callback in Load, so events raised on callback, such as
        /// SearchDateRange's FINISHED or ERROR, have no effect on the form.
        /// </summary>
        private void Callback_GralCallBack(object sender, CLS_BackgroundResponse e)
        {

        }

        #endregion

    }
}
