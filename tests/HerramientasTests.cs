/*
 * Exercises the grid tools of the search form, its report dialog and its session selection through
 * FormaBusqueda and Pantalla. Most tests run inside EnBusqueda, which opens a Principal search for
 * three UUIDs and disposes the form afterwards. Files that buttons write to the startup Temp
 * folder are found by comparing the folder before and after the action. The grid's drawn rows are
 * read from private fields of the grid control. Report tests answer the dialog from inside its own
 * message loop and always close it, so the button click can finish.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AuditaNETCalmera.Forms;
using AuditaNETCoreCalmera.EntityObjects;
using ClosedXML.Excel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace AuditaNETCalmera.Tests
{
    /// <summary>Herramientas del grid, reportes y seleccion para SINF de xANC740010 (ANTR).</summary>
    public class HerramientasTests : BaseDatos
    {
        /// <summary>
        /// Dos is never searched in EnBusqueda, so a report that lists it proves the report runs
        /// its own query rather than reading the grid.
        /// </summary>
        private const string Uno = "AAAAAAAA-0000-4000-8000-000000000001", Dos = "AAAAAAAA-0000-4000-8000-000000000002",
            Tres = "AAAAAAAA-0000-4000-8000-000000000003", Cuatro = "AAAAAAAA-0000-4000-8000-000000000004";
        /// <summary>
        /// The startup Temp folder, where exports and reports land.
        /// </summary>
        private static readonly string s_Temp = Path.Combine(Application.StartupPath, "Temp");

        public HerramientasTests()
        {
            CargarMuestra();
        }

        /// <summary>Los archivos nuevos de Temp con ese patron (otras corridas usan esa carpeta).</summary>
        private static string[] Nuevos(string p_Patron, Action p_Accion)
        {
            Directory.CreateDirectory(s_Temp);
            // Files already present are remembered, so only those created by the action are
            // returned. Matching names left by other runs are not counted.
            var l_Antes = new HashSet<string>(Directory.GetFiles(s_Temp, p_Patron));
            p_Accion();
            return Directory.GetFiles(s_Temp, p_Patron).Where(f => !l_Antes.Contains(f)).ToArray();
        }

        /// <summary>Un control privado del grid (lo que dibuja).</summary>
        private static T DelGrid<T>(FormaBusqueda p_Busqueda, string p_Campo) => Pantalla.Campo<T>(Pantalla.Campo<GridControl>(p_Busqueda.Forma, "ImportGrid2Control1"), p_Campo);

        /// <summary>Los renglones que muestra el grid, con los textos de sus celdas.</summary>
        private static List<string> Lineas(FormaBusqueda p_Busqueda)
        {
            var l_Lineas = new List<string>();
            Pantalla.Correr(() =>
            {
                // un cambio en los datos redibuja el grid despues (BeginInvoke): se espera a que lo haga
                Pantalla.Esperar(() => !DelGrid<bool>(p_Busqueda, "refreshPending"));
                // Each row becomes its cell texts joined with "|", and a null value becomes an
                // empty string.
                l_Lineas.AddRange(DelGrid<DataGridView>(p_Busqueda, "grid").Rows.Cast<DataGridViewRow>()
                    .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)))));
            });
            return l_Lineas;
        }

        /// <summary>
        /// Counts lines, not occurrences, so a UUID appearing twice in one row counts once.
        /// </summary>
        private static int Con(List<string> p_Lineas, string p_Texto) => p_Lineas.Count(l => l.Contains(p_Texto));

        /// <summary>La busqueda de AuditaNET (ANTR 1) con los UUID Uno, Tres y Cuatro encontrados.</summary>
        private static void EnBusqueda(Action<FormaBusqueda> p_Prueba)
        {
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.Principal))
            {
                // Searches for Uno, Tres and Cuatro; every test in EnBusqueda expects those three
                // rows.
                l_Busqueda.Buscar("UUID", Uno, Tres, Cuatro);
                p_Prueba(l_Busqueda);
            }
        }

        [Fact]
        public void ExportarAExcel_EscribeLosRenglonesDelGridYNoFallaAlNoPoderAbrirlo()
        {
            EnBusqueda(b =>
            {
                var l_Archivo = Assert.Single(Nuevos("xANC740010_*.xlsx", () => b.Oprimir("ExportExcelbarButtonItem")));
                using (var l_Libro = new XLWorkbook(l_Archivo))
                {
                    var l_Hoja = l_Libro.Worksheet(1);
                    // Finds the UUID column by its header in row 1, so the test does not depend on
                    // column order.
                    int l_Uuid = l_Hoja.Row(1).CellsUsed().First(c => c.GetString() == "UUID").Address.ColumnNumber;
                    // Skip(1) drops the header, and the UUIDs are sorted because the sheet's row
                    // order is not checked.
                    Assert.Equal(new[] { Uno, Tres, Cuatro }, l_Hoja.Column(l_Uuid).CellsUsed().Skip(1).Select(c => c.GetString()).OrderBy(u => u));
                }
                // Assert.All also passes when no message was shown, but any message must start
                // with the saved path.
                Assert.All(Pantalla.Mensajes, m => Assert.StartsWith("El archivo se guardó en " + l_Archivo, m));
            });
        }

        /// <summary>Un reporte sin formato (.rpt): una pregunta numerica obligatoria y una opcional.</summary>
        private void AgregarReporte()
        {
            // The query takes a required year and an optional origin that is ignored when null.
            Ejecutar("INSERT INTO dbCONF_REPORTES (NOMBRE, TIPO, SQLSTATEMENT) VALUES ('Documentos del año', 1, @Sql)",
                "@Sql", "SELECT UUID, Origen, Total FROM dbgMaestraSAT WHERE Anio = @Anio AND (@Origen IS NULL OR Origen = @Origen) ORDER BY UUID");
            // {0} receives the question's values. The SELECT copies the report ID found by name.
            const string l_Pregunta = "INSERT INTO dbCONF_REPORTES_PREG (ID_REPORTE, ORDEN, FILTERNAME, FILTERPROMPT, FIELDTYPE, COMPAREOPERATOR, OBLIGATORIO) SELECT ID, {0} FROM dbCONF_REPORTES WHERE NOMBRE = 'Documentos del año'";
            Ejecutar(string.Format(l_Pregunta, "1, '@Anio', 'Año', 'NUMERO', '=', 1"));
            Ejecutar(string.Format(l_Pregunta, "2, '@Origen', 'Origen', 'TEXTO', '=', 0"));
        }

        /// <summary>Oprime Reportes; corre la accion en el dialogo (en su ciclo: sus avisos se contestan) y lo cierra.</summary>
        private static void ConReportes(FormaBusqueda p_Busqueda, Action<xANC320010> p_Accion)
        {
            // BeginInvoke queues the action until the dialog's own loop is running. The finally
            // block clicks Cerrar even when an assertion fails, so Oprimir can return.
            Pantalla.AlMostrar = f => f.BeginInvoke((Action)(() =>
            {
                try { p_Accion((xANC320010)f); }
                finally { Pantalla.Campo<SimpleButton>(f, "CerrarSimpleButton").PerformClick(); }
            }));
            p_Busqueda.Oprimir("ReportesBarButtonItem");
        }

        /// <summary>Elige el reporte, contesta sus preguntas (por parametro) y oprime Ejecutar.</summary>
        private static void Correr(xANC320010 p_Dialogo, string p_Reporte, params string[] p_Respuestas)
        {
            Pantalla.Campo<ComboBoxEdit>(p_Dialogo, "ReportesComboBoxEdit").SelectedItem = p_Reporte;
            var l_Panel = Pantalla.Campo<Panel>(p_Dialogo, "PreguntasPanel");
            // Answers come in name/value pairs; a trailing name without a value is ignored. Each
            // name selects a panel control by its Name.
            for (int i = 0; i + 1 < p_Respuestas.Length; i += 2)
                l_Panel.Controls[p_Respuestas[i]].Text = p_Respuestas[i + 1];
            Pantalla.Campo<SimpleButton>(p_Dialogo, "EjecutarSimpleButton").PerformClick();
        }

        private static List<string> Listados(xANC320010 p_Dialogo) => Pantalla.Campo<ComboBoxEdit>(p_Dialogo, "ReportesComboBoxEdit").Properties.Items.Cast<string>().ToList();

        [Fact]
        public void Reportes_ListaLosDelProgramaCorreElElegidoConSusRespuestasYLimpiaLaSeleccion()
        {
            AgregarReporte();
            EnBusqueda(b =>
            {
                b.Marcar(Uno);
                Pantalla.Correr(() => Pantalla.Campo<DateEdit>(b.Forma, "FechaInicialDateEdit").DateTime = new DateTime(2020, 5, 5));
                List<string> l_Listados = null;
                var l_Pdfs = Nuevos("Documentos del a*.pdf", () => ConReportes(b, d =>
                {
                    l_Listados = Listados(d);
                    Correr(d, "Documentos del año", "@Anio", "2024", "@Origen", "Clientes");
                }));

                Assert.Equal(new[] { "Documentos del año", "GetComprobantesSAT", "GetRecibosSAT" }, l_Listados);
                string l_Texto = File.ReadAllText(Assert.Single(l_Pdfs));
                // Dos appears although it is not in the grid, and Tres is excluded by the query's
                // filters.
                Assert.All(new[] { "Report: Documentos del a\\361o", "@Anio = 2024", Uno + " | Clientes | 116", Dos + " | Clientes | 232" }, t => Assert.Contains(t, l_Texto));
                Assert.DoesNotContain(Tres, l_Texto);
                // After the report the selection is empty and the start date is reset.
                Pantalla.Correr(() => Assert.Equal((0, new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)), (b.Vista.SelectedRowsCount, Pantalla.Campo<DateEdit>(b.Forma, "FechaInicialDateEdit").DateTime)));
            });
        }

        [Fact]
        public void Reportes_ExigenReportePreguntasObligatoriasYNumerosYConFormatoRptLlevanSusRenglones()
        {
            AgregarReporte();
            // Attaching a .rpt file to the report makes the output use its name, FormatoPrueba.
            Ejecutar("INSERT INTO dbFILE_ATTACH (PROGRAMSEC, IDSEC, ATTACHDATE, FILENAME) SELECT 'dbCONF_REPORTES', ID, GETDATE(), 'FormatoPrueba.rpt' FROM dbCONF_REPORTES WHERE NOMBRE = 'Documentos del año'");
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.Satellite))
            {
                List<string> l_Listados = null;
                var l_Pdfs = Nuevos("FormatoPrueba_*.pdf", () => ConReportes(l_Busqueda, d =>
                {
                    l_Listados = Listados(d);
                    Correr(d, null);
                    Correr(d, "Documentos del año", "@Anio", " ");
                    Correr(d, "Documentos del año", "@Anio", "dos mil");
                    Correr(d, "Documentos del año", "@Anio", "2024", "@Origen", "");
                }));

                // The Satellite type lists report names different from those for Principal.
                Assert.Equal(new[] { "Documentos del año", "GetComprobantes", "GetRecibos" }, l_Listados);
                Assert.Equal(new[] { "Debe seleccionar un reporte.", "Debe capturar Año.", "Año debe ser un número." }, Pantalla.Mensajes.Take(3));
                string l_Texto = File.ReadAllText(Assert.Single(l_Pdfs));
                Assert.Contains("Report: FormatoPrueba", l_Texto);
                Assert.Contains("(@Origen = ) Tj", l_Texto);
                Assert.Equal(4, new[] { Uno, Dos, Tres, Cuatro }.Count(u => l_Texto.Contains(u + " | ")));
            }
        }

        [Fact]
        public void SeleccionarSINF_GuardaElMarcadoEnLasVariablesDeLaSesionYCierraLaForma()
        {
            // Como la abre quien llama: con la sesion y la conexion de sus variables.
            xANC740010 l_Forma = null;
            // Shorthand for reading a private field of the form opened below.
            T Campo<T>(string p_Campo) => Pantalla.Campo<T>(l_Forma, p_Campo);
            Pantalla.Correr(() =>
            {
                l_Forma = new xANC740010 { CurrentSatellite = SatelliteType.Principal, SesionId = 7, stringConexionSINF = Conexion };
                l_Forma.Show();
                Assert.Equal(BarItemVisibility.Always, Campo<BarButtonItem>("SelectSINFBarButtonItem").Visibility);
                Campo<ComboBoxEdit>("BusquedaPorcomboBoxEdit").SelectedItem = "UUID";
                Campo<TextBox>("textBoxListaEFC").Text = Uno + "\r\n" + Tres;
                Campo<SimpleButton>("SearchSimpleButton").PerformClick();
                var l_Vista = Campo<GridView>("ImportGrid1View");
                // Waits for both rows and for the form to accept events again before selecting.
                Pantalla.Esperar(() => l_Vista.DataRowCount == 2 && Campo<bool>("bEnableEvents"));
                // The row index is looked up by UUID, because the grid's order is not fixed.
                l_Vista.SelectRow(Enumerable.Range(0, 2).First(h => (string)l_Vista.GetDataRow(h)["UUID"] == Tres));
                Campo<BarButtonItem>("SelectSINFBarButtonItem").PerformClick();
                // Selecting closes the form, so the wait ends once it is disposed.
                Pantalla.Esperar(() => l_Forma.IsDisposed);
            });

            // The values stored for session 7 are exactly ID, issuer RFC, UUID and total of Tres.
            Assert.Equal(new Dictionary<string, string> { { "ID_FIELD", "3" }, { "RFCEmisor_FIELD", "AAA010101AAA" }, { "UUID_FIELD", Tres }, { "TOTAL_FIELD", "58" } },
                Tabla("SELECT NOMBRE, VALOR FROM dbSESS_VARS WHERE SESION = '7'").Rows.Cast<DataRow>().ToDictionary(r => (string)r[0], r => (string)r[1]));
            Assert.Empty(Pantalla.Mensajes);
        }

        [Fact]
        public void SeleccionarSINF_SinSesionNoSeMuestraNiGuardaYConDosMarcadosLoAvisa()
        {
            EnBusqueda(b =>
            {
                // Without a session the button is hidden, but PerformClick still runs it.
                Pantalla.Correr(() => Assert.Equal(BarItemVisibility.Never, Pantalla.Campo<BarButtonItem>(b.Forma, "SelectSINFBarButtonItem").Visibility));
                b.Marcar(Uno, Tres);
                b.Oprimir("SelectSINFBarButtonItem");
                Assert.Equal(new[] { "Solo se puede seleccionar un XML, favor de verificar." }, Pantalla.Mensajes);

                // Marcar only adds to the selection, so it is cleared to leave Tres alone.
                Pantalla.Correr(() => b.Vista.ClearSelection());
                b.Marcar(Tres);
                b.Oprimir("SelectSINFBarButtonItem");
                // Sin sesion vuelve a buscar; la busqueda termina antes de cerrar la forma.
                Pantalla.Correr(() => Pantalla.Esperar(() => b.Resultado != null && !b.Forma.IsDisposed));
                // Without a session nothing goes into dbSESS_VARS, and no further message appears.
                Assert.Equal(0, Convert.ToInt32(Escalar("SELECT COUNT(*) FROM dbSESS_VARS")));
                Assert.Single(Pantalla.Mensajes);
            });
        }

        [Fact]
        public void VistaPrevia_MuestraLasPaginasDelGridSobreLaForma()
        {
            EnBusqueda(b =>
            {
                int l_Paginas = -1;
                Form l_Dueno = null;
                // La vista preliminar no es una forma del programa: la atiende un reloj propio.
                Pantalla.Correr(() =>
                {
                    // Polls every 50 ms for the form titled Vista preliminar, because it is not
                    // shown through AlMostrar.
                    var l_Reloj = new Timer { Interval = 50, Enabled = true };
                    l_Reloj.Tick += (s, e) =>
                    {
                        var l_Vista = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Vista preliminar");
                        if (l_Vista == null) return;
                        // Disposing the timer stops further ticks once the preview is found.
                        l_Reloj.Dispose();
                        (l_Paginas, l_Dueno) = (l_Vista.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<PictureBox>().Count(p => p.Image != null), l_Vista.Owner);
                        l_Vista.Close();
                    };
                });
                b.Oprimir("PrintPreviewbarButtonItem");

                // Three rows fit on one page, and the preview is owned by the search form.
                Assert.Equal((1, b.Forma), (l_Paginas, l_Dueno));
            });
        }

        [Fact]
        public void ExpandirYColapsar_MuestranYOcultanLosRenglonesDeLosGrupos()
        {
            EnBusqueda(b =>
            {
                b.Oprimir("ColapsebarButtonItem");
                var l_Colapsado = Lineas(b);
                b.Oprimir("ExpandbarButtonItem");

                // Collapsed, no UUID row is drawn and one group header for Proveedores remains.
                Assert.Equal((0, 1), (new[] { Uno, Tres, Cuatro }.Sum(u => Con(l_Colapsado, u)), Con(l_Colapsado, "ORIGEN: Proveedores")));
                // After expanding, each UUID appears on exactly one line.
                Assert.Equal(new[] { 1, 1, 1 }, new[] { Uno, Tres, Cuatro }.Select(u => Con(Lineas(b), u)));
            });
        }

        [Fact]
        public void Montos_SeMuestranConSignoDePesosYLosNegativosEntreParentesis()
        {
            EnBusqueda(b =>
            {
                var l_Lineas = Lineas(b);

                // Positive totals get a dollar sign and thousands separator; negatives are shown
                // in parentheses.
                Assert.Contains("|$2,030.00|", l_Lineas.Single(l => l.Contains(Uno)));
                Assert.Contains("|($ 58.00)|", l_Lineas.Single(l => l.Contains(Tres)));
            });
        }

        [Fact]
        public void BuscarYFiltro_MuestranPanelYRenglonDeFiltrosQueFiltranYLosOcultan()
        {
            EnBusqueda(b =>
            {
                b.Oprimir("SearchbarButtonItem");
                Pantalla.Correr(() =>
                {
                    Assert.True(DelGrid<Panel>(b, "findPanel").Visible);
                    // Typing in the find box filters the view to a single row.
                    DelGrid<TextBox>(b, "findBox").Text = "Proveedor Uno";
                    Assert.Equal(1, b.Vista.DataRowCount);
                });
                b.Oprimir("SearchbarButtonItem");
                // Pressing the button again hides the panel and brings back all three rows.
                Pantalla.Correr(() => Assert.Equal((false, 3), (DelGrid<Panel>(b, "findPanel").Visible, b.Vista.DataRowCount)));

                b.Oprimir("FilterbarButtonItem");
                Pantalla.Correr(() =>
                {
                    Assert.True(DelGrid<Panel>(b, "filterStrip").Visible);
                    // Each column has its own filter box. "0003" in the UUID box leaves one row.
                    DelGrid<Dictionary<GridColumn, TextBox>>(b, "filterBoxes").Single(c => c.Key.FieldName == "UUID").Value.Text = "0003";
                    Assert.Equal(1, b.Vista.DataRowCount);
                });
                b.Oprimir("FilterbarButtonItem");
                // The second press hides the filter strip.
                Pantalla.Correr(() => Assert.False(DelGrid<Panel>(b, "filterStrip").Visible));
            });
        }

        [Fact]
        public void Informacion_MuestraYOcultaLaInformacionBajoCadaRenglon()
        {
            EnBusqueda(b =>
            {
                b.Oprimir("ShowInfobarButtonItem");
                var l_Con = Lineas(b);
                b.Oprimir("ShowInfobarButtonItem");

                // With information shown, each of the three rows has its "Documento Válido" line.
                // After the second press none remain.
                Assert.Equal(3, Con(l_Con, "Documento Válido"));
                Assert.Equal(0, Con(Lineas(b), "Documento Válido"));
            });
        }
    }
}
