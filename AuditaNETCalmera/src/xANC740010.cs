/*
 * A ribbon form that adapts to one of two satellites (Guardata or AuditaNet) and then lists,
 * filters and converts document records. LoadSettingsSatellite fills CurrentSettings with that
 * satellite's configuration and business objects, and later lookups such as GetSelectedMaestra go
 * through them. LoadUserPermissions builds a quoted, comma-separated list of allowed origins in a
 * label, and RemoveOrigen edits that list format. Per-origin grid layouts are named from the form
 * name, the satellite and the origin. ToCurrency turns an amount into a signed local-currency
 * value, and habilitaControles shows or hides the search inputs to match the chosen search mode.
 */
using DevExpress.Utils;
using DevExpress.Utils.Behaviors;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using LORVAVEX.MINETRA.CoreFoundation.eBook;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.MINETRA.WinForms.Common.Classes;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.PROCNASA.Controls;
using AuditaNETCoreCalmera.EntityObjects;
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AuditaNETCalmera.Forms
{
    public partial class xANC740010 : eBookGeneralRibbonForm
    {
        #region Constructor
        public xANC740010()
        {
            InitializeComponent();
        }
        #endregion

        #region DataMembers

        public bool m_IsCancelledVisible { get; set; }

        private List<CLS_gMaestraInfo> m_gMaestraList;
        private List<CLS_gMaestraInfo> m_gMaestraVigeList;
        private List<CLS_gMaestraInfo> m_gMaestraCancList;
        private List<CLS_AgrupacionesInfo> AgrupacionesList;
        private List<CLS_gMaestraInfo> m_gMaestraListFinal;

        /// <summary>
        /// Check-box row selector on the grid; GetSelectedMaestra reads the selected rows through
        /// it by their position in the selection.
        /// </summary>
        private GridCheckBoxRowSelector TempGridCheckMarkSelection;

        private CLS_ReportBAL ReportBAL = new CLS_ReportBAL();
        private List<string> columnasNuevas = new List<string>();

        /// <summary>
        /// Each entry pairs an origin name with a queried flag. AddOrigen and UpdateOrigen work on
        /// this list but never create it, so it must be assigned before either is called.
        /// </summary>
        public List<OrigenStruct> OrigenesConsultados { get; set; }
        /// <summary>
        /// The default origin is customers.
        /// </summary>
        public string OrigenSeleccionado = "Clientes";

        /// <summary>
        /// Picks the branch taken in LoadSettingsSatellite and LoadUserPermissions and becomes part
        /// of every layout name, so it must be set before any of those run.
        /// </summary>
        public SatelliteType CurrentSatellite { get; set; }
        /// <summary>
        /// Filled only by LoadSettingsSatellite; until then it stays unset, and GetSelectedMaestra,
        /// which reads its m_gMaestraBAL, cannot work.
        /// </summary>
        public GeneralSettings CurrentSettings { get; set; }
        public int SesionId { get; set; }

        /// <summary>
        /// Currency codes that ToCurrency compares against the trimmed, upper-cased Moneda; a match
        /// forces the exchange rate to 1.
        /// </summary>
        private string[] MonedasList = new[] { "MXN", "PESOS" };
        /// <summary>
        /// Stays 0 until LoadSettingsSatellite sets it to 98 for Guardata or 99 for AuditaNet.
        /// </summary>
        private int BookId = 0;
        
        /// <summary>
        /// Datatable que contiene los datos de los impuestos del xml de cada factura
        /// </summary>
        private DataTable dtFacturasImpuestos;

        /// <summary>
        /// Datatable que contiene los nombres de las columnas de impuestos agregados al dtFacturasImpuestos.
        /// </summary>
        private DataTable dtNombresImpuestos;

        /// <summary>
        /// Cadena de conexion a SINF
        /// </summary>
        public string stringConexionSINF { get; set; }

        public bool ExisteConexion;
        public bool BaseVacia;
        #endregion

        #region DataMembers Fields The busqueda

        /// <summary>
        /// Nombre del Reporte obtenido al visualizar la Factura
        /// </summary>
        private CLS_ReportInfo ReportInfo;
        private DateTime LastDateInit;
        private DateTime LastDateEnd;
        private CLS_BackgroundCallBack callback;
        private CLS_BackgroundCallBack callback2;
        private string fechainicial;
        private string fechafinal;
        private string[] ListaValores;
        /// <summary>
        /// Separators for splitting the typed list text box into one value per line (CR LF, or the LF
        /// that Mono's text box gives for Enter).
        /// </summary>
        private string[] stringSeparators = new[] { "\r\n", "\n" };
        private string valores = "";
        private string[] _RFCs2 = null;
        private int sum = 0;
        private DataTable Valores = new DataTable();
        private int DataSetCounter = 0;

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components = null;
        private CTRL_LoadingSplash LoadingSplash;
        internal RibbonPage RibbonPage1;
        private SplitContainerControl splitContainerControl1;
        internal GridControl ImportGrid2Control1;
        internal GridView ImportGrid1View;
        internal RepositoryItemLookUpEdit AgrupacionRepositoryItemLookUpEdit;
        internal RepositoryItemCheckEdit IsCancelledRepositoryItemCheckEdit;
        internal RepositoryItemMemoEdit RepositoryItemMemoEdit1;
        internal RepositoryItemCheckEdit IsValidRepositoryItemCheckEdit;
        internal RepositoryItemCheckEdit PolizaGeneradaRepositoryItemCheckEdit;
        internal RepositoryItemLookUpEdit RPTRepositoryItemLookUpEdit;
        private RibbonPage OpcionesribbonPage;
        private RibbonPageGroup VisoresribbonPageGroup;
        private BarButtonItem SeleccionarSINFbarButtonItem;
        private BarButtonItem VerXMLbarButtonItem;
        private ImageCollection Largeimage;
        private BarButtonItem VerPrintFormatBarButtonItem;
        private BarButtonItem DownloadXMLbarButtonItem;
        private BarButtonItem AgrupacionBarButtonItem;
        private BarButtonItem CambiarañoBarButtonItem;
        private BarButtonItem CancelarbarButtonItem;
        private BarButtonItem ShowCancelledbarButtonItem;
        private BarButtonItem ShowInfobarButtonItem;
        private BarButtonItem ExpandbarButtonItem;
        private BarButtonItem ColapsebarButtonItem;
        private BarButtonItem FilterbarButtonItem;
        private BarButtonItem SearchbarButtonItem;
        private BarButtonItem ExportExcelbarButtonItem;
        private BarButtonItem PrintPreviewbarButtonItem;
        private RibbonPageGroup DownloadsribbonPageGroup;
        private RibbonPageGroup ToolsribbonPageGroup;
        private RibbonPageGroup OptionsribbonPageGroup;
        private LabelControl OrigenlabelControl;
        private BarButtonItem DownLoadPDFbarButtonItem;
        private BarButtonItem ExportarEspiritbarButtonItem;
        internal SimpleButton SearchSimpleButton;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private BarButtonItem TrabajadoresEspiritbarButtonItem;
        private SplashScreenManager splashScreenManager1;
        private BarButtonItem ValidarVsSATBarButtonItem;
        private RibbonPageGroup ValidacionesRibbonPageGroup;
        private BarButtonItem DesmarcarPolizaBarButtonItem;
        private BarButtonItem VerGruposBarButtonItem;
        private RibbonPageGroup GruposRibbonPageGroup;
        private BarButtonItem CrearGrupoBarButtonItem;
        private BarButtonItem ReportesBarButtonItem;
        private BarButtonItem SelectSINFBarButtonItem;
        private BarButtonItem VerACBarButtonItem;
        private BarButtonItem DescargarACBarButtonItem;
        private BarButtonItem VerPDFBarButtonItem;
        internal LabelControl FechaFinalLabelControl;
        internal LabelControl FechaInicialLabelControl;
        private DateEdit FechaInicialDateEdit;
        private DateEdit FechaFinalDateEdit;
        private PanelControl ListaPanelControl;
        private System.Windows.Forms.TextBox textBoxListaEFC;
        private SimpleButton btnLimpiar;
        private LabelControl BuscarLabelControl;
        internal LabelControl BusquedaPorLabelControl;
        private System.Windows.Forms.CheckBox UsarRangoFechascheckBox;
        private ComboBoxEdit BusquedaPorcomboBoxEdit;
        private BarButtonItem BuscarbarButtonItem;
        private BehaviorManager behaviorManager1;
        private GridColumn IDgridColumn;
        private GridColumn ORIGENgridColumn;
        private GridColumn SERIEgridColumn;
        private GridColumn FOLIOgridColumn;
        private GridColumn FECHAPAGOgridColumn;
        private GridColumn FECHAEMISIONgridColumn;
        private GridColumn FECHATIMBRADOgridColumn;
        private GridColumn RFCEMISORgridColumn;
        private GridColumn RFCRECEPTORgridColumn;
        private GridColumn DESCUENTOgridColumn;
        private GridColumn TOTALgridColumn;
        private GridColumn AGRUPACIONIDgridColumn;
        private GridColumn TIPOCOMPROBANTEgridColumn;
        private GridColumn RAZONSOCIALEMISORgridColumn;
        private GridColumn RAZONSOCIALRECEPTORgridColumn;
        private GridColumn UUIDgridColumn;
        private GridColumn MONTOPAGOgridColumn;
        private GridColumn SUBTOTALgridColumn;
        private GridColumn IVAgridColumn;
        private GridColumn MONEDAgridColumn;
        private GridColumn CANCELADOgridColumn;
        private GridColumn INFORMACIONgridColumn;
        private GridColumn ISVALIDgridColumn;
        private GridColumn VERSIONgridColumn;
        private GridColumn FORMADEPAGOgridColumn;
        private GridColumn METODODEPAGOgridColumn;
        private GridColumn ANIOgridColumn;
        private GridColumn CANCELADOCONTABILIZADOgridColumn;
        private GridColumn CLAVENOMINAgridColumn;
        private GridColumn IDPDFgridColumn;
        private GridColumn MESgridColumn;
        private GridColumn PERIODICIDADPAGOgridColumn;
        private GridColumn POLIZAGENERADAgridColumn;
        private GridColumn TIPONOMINAgridColumn;
        private GridColumn ACUSECANCELADOgridColumn;
        private GridColumn ISHPORCENTAJEgridColumn;
        private GridColumn ISHIMPORTEgridColumn;
        private GridColumn FECHAGENERACIONPOLIZAgridColumn;
        private GridColumn TIPOCAMBIOgridColumn;
        private System.Windows.Forms.CheckBox VerDuplicadoscheckBox;
        private RibbonPageGroup ribbonPageGroup1;

        #endregion

        #region Methods

        /// <summary>
        /// Builds a GeneralSettings for the current satellite from that satellite's stored
        /// configuration, with that satellite's report names and business-object instances, and
        /// hides the ribbon buttons the satellite does not use. If CurrentSatellite is neither
        /// value, CurrentSettings, BookId and AgrupacionesList are left untouched.
        /// </summary>
        private void LoadSettingsSatellite()
        {
            if (CurrentSatellite == SatelliteType.Guardata)
            {
                VerACBarButtonItem.Visibility = BarItemVisibility.Never;
                DescargarACBarButtonItem.Visibility = BarItemVisibility.Never;

                // Guardata reads its configuration through CLS_GeneralConfigBAL, while the
                // AuditaNet branch below uses a different configuration class with different
                // property names (ExportNameFormat here, FormatOutputName there).
                CLS_GeneralConfigInfo conf = new CLS_GeneralConfigBAL().GetGeneralConfig();

                GeneralSettings settings = new GeneralSettings();
                settings.SatelliteName = "GUARDATA";
                // A missing project id becomes the string "0", so IdEspirit is never null or empty
                // after this.
                settings.IdEspirit = string.IsNullOrEmpty(conf.IDProyEspirit) ? "0" : conf.IDProyEspirit;
                settings.OutputNameFormat = conf.ExportNameFormat;
                settings.ImportEspirit = conf.ImportarEspirit;
                settings.ReportNamegComprobante = "GetComprobantes";
                settings.ReportNamegRecibos = "GetRecibos";
                settings.ShowTaxes = conf.MostrarImpuestos;
                settings.ShowTaxesDetail = conf.MostrarImpuestosDet;
                settings.ShowTaxesSum = conf.MostrarImpuestosSum;
                settings.FieldsMaestra = new CLS_gMaestraInfo.FieldNames();
                settings.GruposBAL = new CLS_GruposComprobantesBAL();
                settings.GruposNombresBAL = new CLS_GruposNombresBAL();
                settings.m_gMaestraBAL = new CLS_gMaestraBAL();
                settings.AgrupacionesBAL = new CLS_AgrupacionesBAL();
                settings.ComprobanteBAL = new CLS_gComprobanteBAL();
                settings.ReciboBAL = new CLS_ReciboBAL();
                settings.TipoMigracion = conf.TipoMigracion;
                CurrentSettings = settings;

                // Set only after CurrentSettings is assigned, so the grouping list below can use
                // the new business object.
                BookId = 98;

                AgrupacionesList = CurrentSettings.AgrupacionesBAL.GetEntityObjects();

                // Guarantees a non-null list for later code, even when the business object returns
                // null.
                if (AgrupacionesList == null)
                    AgrupacionesList = new List<CLS_AgrupacionesInfo>();

                //Verificar si ha sido instalado el anexo de FacturaK
                List<string> Anexos = CLS_AppExtAssemblyBookConfig.GetInstalledAssemblies(LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString);

                // The AC buttons hidden above reappear only when an installed assembly name equals
                // "Facturak" exactly; the comparison is case-sensitive.
                foreach (var item in Anexos)
                {
                    if (item == "Facturak")
                    {
                        VerACBarButtonItem.Visibility = BarItemVisibility.Always;
                        DescargarACBarButtonItem.Visibility = BarItemVisibility.Always;
                    }
                }
            }
            // A separate check rather than an else, so the AuditaNet setup runs whenever the
            // satellite is AuditaNet, whatever happened above.
            if (CurrentSatellite == SatelliteType.AuditaNet)
            {
                // Appends " SAT" to the existing caption; each call adds it again.
                this.Text = string.Format("{0} {1}", this.Text, "SAT");
                CancelarbarButtonItem.Visibility = BarItemVisibility.Never;
                DesmarcarPolizaBarButtonItem.Visibility = BarItemVisibility.Never;
                VerACBarButtonItem.Visibility = BarItemVisibility.Never;
                DescargarACBarButtonItem.Visibility = BarItemVisibility.Never;
                // Cancel, unmark-policy and both AC buttons are hidden unconditionally for this
                // satellite, before the configuration is read.
                var conf = new CLS_GeneralConfig_BAL().GetGeneralConfigInfo();
                GeneralSettings settings = new GeneralSettings();
                settings.SatelliteName = "AUDITANET";
                settings.IdEspirit = string.IsNullOrEmpty(conf.IDProyEspirit) ? "0" : conf.IDProyEspirit;
                settings.OutputNameFormat = conf.FormatOutputName;
                settings.ImportEspirit = conf.ImportarEspirit;
                settings.ReportNamegComprobante = "GetComprobantesSAT";
                settings.ReportNamegRecibos = "GetRecibosSAT";
                settings.ShowTaxes = conf.MostrarImpuestos;
                settings.ShowTaxesDetail = conf.MostrarImpuestosDet;
                settings.ShowTaxesSum = conf.MostrarImpuestosSum;
                settings.FieldsMaestra = new LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.CLS_gMaestraSATFieldNames();
                settings.GruposBAL = new CLS_GruposComprobantesSAT_BAL();
                settings.GruposNombresBAL = new CLS_GruposNombresSAT_BAL();
                settings.m_gMaestraBAL = new CLS_gMaestraSAT_BAL();
                settings.AgrupacionesBAL = new CLS_AgrupacionesSAT_BAL();
                settings.ComprobanteBAL = new CLS_gComproanteSAT_BAL();
                settings.ReciboBAL = new CLS_ReciboSAT_BAL();
                settings.TipoMigracion = conf.TipoMigracion;
                CurrentSettings = settings;
                // The grouping list is loaded through the SAT grouping business object just stored
                // in CurrentSettings, then forced non-null as in the Guardata branch.
                BookId = 99;

                AgrupacionesList = CurrentSettings.AgrupacionesBAL.GetEntityObjects();

                if (AgrupacionesList == null)
                    AgrupacionesList = new List<CLS_AgrupacionesInfo>();
            }
        }
        /// <summary>
        /// The document of a selected row, read by the row's ID through the satellite's business
        /// object (the grid shows a DataTable). A row without an ID gives null.
        /// </summary>
        private CLS_gMaestraInfo GetSelectedMaestra(int index)
        {
            // The cast assumes the grid is bound to a DataTable, so each selected row arrives as a
            // DataRowView; any other row type throws InvalidCastException.
            object id = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(index)).Row["ID"];
            // A DBNull ID yields null without calling the business object; any other value is
            // converted to int first.
            return id == DBNull.Value ? null : CurrentSettings.m_gMaestraBAL.GetEntityObject(Convert.ToInt32(id));
        }

        private void loadActualDate()
        {
            // Sets the range from the first day of the current month to now. For example, a call
            // on the 17th gives day 1 through the 17th at the current time.
            FechaInicialDateEdit.DateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            FechaFinalDateEdit.DateTime = DateTime.Now;
            // The two assignments leave bEnableEvents false when the method returns.
            bEnableEvents = true;
            bEnableEvents = false;
        }

        /// <summary>
        /// Re-runs the form's load routine and then the search, with bEnableEvents true during both
        /// and false afterwards.
        /// </summary>
        private void reloadData()
        {
            bEnableEvents = true;
            // The load handler runs before the search click, so the search sees whatever state the
            // load routine rebuilt.
            xANC740010_Load(this, new EventArgs());
            // PerformClick raises the button's Click event synchronously, so the search has
            // finished before the flag is reset.
            SearchSimpleButton.PerformClick();
            bEnableEvents = false;
        }

        /// <summary>
        /// Only the three known origin names, matched exactly and case-sensitively, change
        /// OrigenSeleccionado and restore that origin's saved layout. Any other value leaves both
        /// as they were.
        /// </summary>
        private void verifyGridLayout(string origen)
        {
            // Any exception is swallowed, so a failed layout restore leaves the grid's current
            // layout in place and also skips BestFitColumns.
            try
            {
                CLS_xtraGridControl GridLayout = new CLS_xtraGridControl();

                if (string.Equals(origen, "Recibos de Nómina"))
                {
                    OrigenSeleccionado = "Recibos de Nómina";
                    GridLayout.RestoreDevexpressLayout(GetNameLayout("Recibos de Nómina"), this.ImportGrid1View);
                }
                else if (string.Equals(origen, "Clientes"))
                {
                    OrigenSeleccionado = "Clientes";
                    GridLayout.RestoreDevexpressLayout(GetNameLayout("Clientes"), this.ImportGrid1View);
                }
                else if (string.Equals(origen, "Proveedores"))
                {
                    OrigenSeleccionado = "Proveedores";
                    GridLayout.RestoreDevexpressLayout(GetNameLayout("Proveedores"), this.ImportGrid1View);
                }

                // Resizes columns to fit their content after a restore, and also when the origin
                // matched none of the three names.
                this.ImportGrid1View.BestFitColumns();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Appends one quoted origin per granted permission to OrigenlabelControl.Text, separated
        /// by commas, for example 'Clientes','Recibos de Nómina' when the first and third AuditaNet
        /// flags are set. Text already in the label is kept and extended. Any exception is shown in
        /// a message box prefixed with the method name.
        /// </summary>
        private void LoadUserPermissions()
        {
            try
            {
                CLS_PermissionBAL PermissionBAL = new CLS_PermissionBAL();

                if (CurrentSatellite == SatelliteType.AuditaNet)
                {
                    CLS_PERMISOS permisos = PermissionBAL.GetUserPermissionsOverAuditaNet();

                    if (permisos != null)
                    {
                        // AuditaNet permission indexes 0, 1 and 2 map to Clientes, Proveedores and
                        // Recibos de Nómina in that order, so the list always keeps that order.
                        if (permisos[0]) OrigenlabelControl.Text += (OrigenlabelControl.Text != string.Empty) ? ",'Clientes'" : "'Clientes'";
                        if (permisos[1]) OrigenlabelControl.Text += (OrigenlabelControl.Text != string.Empty) ? ",'Proveedores'" : "'Proveedores'";
                        if (permisos[2]) OrigenlabelControl.Text += (OrigenlabelControl.Text != string.Empty) ? ",'Recibos de Nómina'" : "'Recibos de Nómina'";
                    }
                }

                if (CurrentSatellite == SatelliteType.Guardata)
                {
                    CLS_PERMISOS permisos = PermissionBAL.GetUserPermissionsOverGuardata();

                    if (permisos != null)
                    {
                        // For Guardata, index 1 enables or disables the SAT validation button, and
                        // the origin flags sit at indexes 2 to 4.
                        ValidarVsSATBarButtonItem.Enabled = permisos[1];
                        if (permisos[2]) OrigenlabelControl.Text += (OrigenlabelControl.Text != string.Empty) ? ",'Clientes'" : "'Clientes'";
                        if (permisos[3]) OrigenlabelControl.Text += (OrigenlabelControl.Text != string.Empty) ? ",'Proveedores'" : "'Proveedores'";
                        if (permisos[4]) OrigenlabelControl.Text += (OrigenlabelControl.Text != string.Empty) ? ",'Recibos de Nómina'" : "'Recibos de Nómina'";
                    }

                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(string.Format("LoadUserPermissions: {0}", exc.Message));
            }
        }

        /// <summary>
        /// Removes one quoted origin from a list in the format built by LoadUserPermissions, taking
        /// a neighbouring comma with it. origenes must not be null. Replace drops every occurrence
        /// of the matched pattern, and a list without the origin comes back unchanged.
        /// </summary>
        private string RemoveOrigen(string origenes, string origen)
        {
            // The three patterns are tried in order. With 'Clientes','Proveedores', removing
            // Clientes matches 'Clientes', and leaves 'Proveedores'. Removing Proveedores fails
            // the first pattern and matches ,'Proveedores', leaving 'Clientes'. A lone item
            // matches only the bare quoted form and leaves an empty string.
            if (origenes.Contains(string.Format("'{0}',", origen)))
                return origenes.Replace(string.Format("'{0}',", origen), string.Empty);

            else if (origenes.Contains(string.Format(",'{0}'", origen)))
                return origenes.Replace(string.Format(",'{0}'", origen), string.Empty);

            else if (origenes.Contains(string.Format("'{0}'", origen)))
                return origenes.Replace(string.Format("'{0}'", origen), string.Empty);

            else return origenes;

        }

        private void AddOrigen(string origen)
        {
            // Adds an origin only once, matched by exact name, and a new entry always starts with
            // Consultado false.
            if (!OrigenesConsultados.Exists(x => x.Nombre == origen))
                this.OrigenesConsultados.Add(new OrigenStruct() { Nombre = origen, Consultado = false });
        }

        /// <summary>
        /// Marks an origin as queried. Writing the entry back by removing every entry with that
        /// name and appending the changed one moves it to the end of the list and collapses any
        /// duplicates into one.
        /// </summary>
        private void UpdateOrigen(string origen)
        {
            OrigenStruct tempOrigen = OrigenesConsultados.Find(x => x.Nombre == origen);
            tempOrigen.Nombre = origen;
            tempOrigen.Consultado = true;
            OrigenesConsultados.RemoveAll(x => x.Nombre == origen);
            OrigenesConsultados.Add(tempOrigen);

        }

        private string GetNameLayout(string Origen)
        {
            // The key combines the form name with the satellite's numeric enum value and the
            // origin, so each satellite keeps its own layout for each origin.
            return CLS_xtraGridControl.GetLayoutName(
                this.Name,
                string.Format("{0}_{1}", (int)CurrentSatellite, Origen));
        }

        private string GetPathFileLayout(string Origen)
        {
            // Places the layout file in a Temp folder under the application's startup directory,
            // named v followed by the layout name and .xml.
            return Path.Combine(Application.StartupPath, "Temp",
                string.Format("v{0}.xml", GetNameLayout(Origen)));
        }

        /// <summary>
        /// Returns an amount in local currency with a sign chosen by origin and document type. The
        /// exchange rate is normalized and written back into _gInfo.TipoDeCambio, so the call
        /// changes the entity passed in. Origen must not be null, since it is trimmed before
        /// comparison.
        /// </summary>
        private double ToCurrency(double _value, CLS_gMaestraInfo _gInfo)
        {
            //Si el valor se convirtio, entonces se devuelve el _value sin ninguna conversión
            if (_gInfo.SeConvirtioMXN)
                return _value;

            // The stored rate is kept only if it is not 0, 1, 10, 100 or 1000 and the currency is
            // not one in MonedasList. Otherwise it becomes 1. For example, USD at 17.5 keeps 17.5,
            // USD at 10 becomes 1, and " mxn " at 17.5 becomes 1.
            _gInfo.TipoDeCambio = (
                _gInfo.TipoDeCambio != 0.0
                && _gInfo.TipoDeCambio != 1.0
                && _gInfo.TipoDeCambio != 10.0
                && _gInfo.TipoDeCambio != 100.0
                && _gInfo.TipoDeCambio != 1000.0
                && (_gInfo.Moneda == null || !MonedasList.Contains(_gInfo.Moneda.Trim().ToUpper()))
                ) ? _gInfo.TipoDeCambio : 1.0;

            // Customer income and supplier expense documents keep the sign of the value. This test
            // compares TipoComprobante exactly and case-sensitively, while the payroll test below
            // ignores case on both strings.
            if (string.Equals(_gInfo.Origen.Trim(), "Clientes") && string.Equals(_gInfo.TipoComprobante, "ingreso")
                || (string.Equals(_gInfo.Origen.Trim(), "Proveedores") && string.Equals(_gInfo.TipoComprobante, "egreso")
                ))

                _value *= _gInfo.TipoDeCambio;
            else if (string.Compare(_gInfo.Origen.Trim(), "Recibos de Nómina", true) == 0
                && string.Compare(_gInfo.TipoComprobante, "egreso", true) == 0)
                _value = (_value * _gInfo.TipoDeCambio) * -1.0;
            //Cualquier otro tipo de Comprobanteinfo.TipoDeCambio
            else
                _value = _value < 0 ? _value * _gInfo.TipoDeCambio : (_value * _gInfo.TipoDeCambio) * -1.0;

            // Worked through with a rate of 17.5 and a value of 100: Clientes plus ingreso gives
            // 1750, payroll plus egreso gives -1750, and any other combination gives -1750. A
            // value of -100 in the last case also gives -1750, so that branch never returns a
            // positive number.
            return _value;
        }

        /// <summary>
        /// Matches the search mode text case-insensitively after upper-casing. Text that matches
        /// none of the four cases leaves every control as it was.
        /// </summary>
        private void habilitaControles()
        {
            switch (BusquedaPorcomboBoxEdit.Text.ToUpper())
            {
                // The typed-list modes hide the date range, enable the list panel, set the list
                // label and expand the split container so the list can be typed in.
                case "UUID":
                    this.UsarRangoFechascheckBox.Visible = false;
                    FechaInicialDateEdit.Visible = false;
                    FechaInicialLabelControl.Visible = false;
                    FechaFinalDateEdit.Visible = false;
                    FechaFinalLabelControl.Visible = false;
                    ListaPanelControl.Enabled = true;
                    BuscarLabelControl.Text = "Buscar: UUID´S";
                    splitContainerControl1.Collapsed = false;
                    break;
                case "FOLIO":
                    ListaPanelControl.Enabled = true;
                    this.UsarRangoFechascheckBox.Visible = false;
                    FechaInicialDateEdit.Visible = false;
                    FechaInicialLabelControl.Visible = false;
                    FechaFinalDateEdit.Visible = false;
                    FechaFinalLabelControl.Visible = false;
                    BuscarLabelControl.Text = "Buscar: FOLIOS";
                    splitContainerControl1.Collapsed = false;
                    break;
                // The CSV modes also hide the date range, but they disable the list panel and
                // collapse the split container, and they leave the list label unchanged.
                case "UUID CSV":
                    this.UsarRangoFechascheckBox.Visible = false;
                    FechaInicialDateEdit.Visible = false;
                    FechaInicialLabelControl.Visible = false;
                    FechaFinalDateEdit.Visible = false;
                    FechaFinalLabelControl.Visible = false;
                    ListaPanelControl.Enabled = false;
                    splitContainerControl1.Collapsed = true;
                    break;
                case "FOLIO CSV":
                    ListaPanelControl.Enabled = false;
                    this.UsarRangoFechascheckBox.Visible = false;
                    FechaInicialDateEdit.Visible = false;
                    FechaInicialLabelControl.Visible = false;
                    FechaFinalDateEdit.Visible = false;
                    FechaFinalLabelControl.Visible = false;
                    splitContainerControl1.Collapsed = true;
                    break;

            }
        }
        #endregion
    }
}
