/*
 * Checks the advanced search against a fresh database that the constructor fills with the sample
 * rows. Each test opens a FormaBusqueda for one SatelliteType inside a using block and drives it
 * with Buscar, BuscarSinEsperar or Oprimir. It then checks the returned DataTable, the texts
 * collected in Pantalla.Mensajes and, for layouts, the XML files in the Temp folder under the
 * startup path. Prompt answers are queued ahead of time in Pantalla.Respuestas, and chosen file
 * paths in Pantalla.Rutas.
 */
using System;
using System.Data;
using System.Linq;
using AuditaNETCoreCalmera.EntityObjects;
using Xunit;

namespace AuditaNETCalmera.Tests
{
    /// <summary>La busqueda avanzada (ANTR) por la forma xANC740010, como la arma el programa.</summary>
    public class BusquedaTests : BaseDatos
    {
        public BusquedaTests()
        {
            // Runs after the base constructor has built the schema, so each test starts from the
            // same sample rows, with permissions set for the session user.
            CargarMuestra();
        }

        /// <summary>
        /// Reads one column of every row as text, in row order, so assertions can compare ordered
        /// arrays; DBNull becomes an empty string through ToString.
        /// </summary>
        private static string[] Columna(DataTable p_Tabla, string p_Columna) => p_Tabla.Rows.Cast<DataRow>().Select(r => r[p_Columna].ToString()).ToArray();

        [Fact]
        public void BusquedaAuditaNET_PorUUID_MuestraLosEncontradosConvertidosYLosQueNoSeEncontraron()
        {
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.Principal))
            {
                // One UUID is in the sample and one is not; the result keeps the input order and
                // returns the missing value as its own row instead of dropping it.
                var l_Filas = l_Busqueda.Buscar("UUID", "AAAAAAAA-0000-4000-8000-000000000001", "NO-EXISTE").Rows.Cast<DataRow>().ToList();

                Assert.Equal(2, l_Filas.Count);
                Assert.Equal("AAAAAAAA-0000-4000-8000-000000000001", l_Filas[0]["UUID"]);
                // The found row's TOTAL is expected as 116 * 17.5 = 2030, compared to six decimal
                // places.
                Assert.Equal(116 * 17.5, Convert.ToDouble(l_Filas[0]["TOTAL"]), 6);
                Assert.Equal("NO-EXISTE", l_Filas[1]["UUID"]);
                // Placeholder rows carry the not-found text in RAZONSOCIALEMISOR, and that is how
                // the assertions tell them apart from real rows.
                Assert.Equal("No se encontro el UUID", l_Filas[1]["RAZONSOCIALEMISOR"]);
            }
        }
    

        [Fact]
        public void BusquedaGuardata_PorFolioYPorArchivoCSV_SobreLaMaestraDeGuardata()
        {
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.Guardata))
            {
                // A FOLIO search follows the same convention: 501 is found with TOTAL 11.6 * 20 =
                // 232, and 999 comes back as a 'No se encontro el Folio' row.
                var l_Filas = l_Busqueda.Buscar("FOLIO", "501", "999").Rows.Cast<DataRow>().ToList();
                Assert.Equal(new[] { "501", "999" }, l_Filas.Select(r => r["FOLIO"].ToString()));
                Assert.Equal(11.6 * 20, Convert.ToDouble(l_Filas[0]["TOTAL"]), 6);
                Assert.Equal("No se encontro el Folio", l_Filas[1]["RAZONSOCIALEMISOR"]);

                string l_Csv = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "uuids-prueba.csv");
                System.IO.File.WriteAllText(l_Csv, "UUID\nBBBBBBBB-0000-4000-8000-000000000001\nAAAAAAAA-0000-4000-8000-000000000001\n");
                // The path is queued before Buscar, so when the CSV search asks for a file it
                // receives this one; the file has a header line and then two UUIDs.
                Pantalla.Rutas.Enqueue(l_Csv);
                var l_PorCsv = l_Busqueda.Buscar("UUID CSV");
                // Rows follow the file's order: the Guardata UUID first, then the AAAA one, which
                // is not in the Guardata master and is reported as not found.
                Assert.Equal(new[] { "BBBBBBBB-0000-4000-8000-000000000001", "AAAAAAAA-0000-4000-8000-000000000001" }, Columna(l_PorCsv, "UUID"));
                Assert.Equal(new[] { "Empresa Ejemplo", "No se encontro el UUID" }, Columna(l_PorCsv, "RAZONSOCIALEMISOR"));

                // Sin archivo elegido no busca con los valores del archivo anterior.
                Assert.Null(l_Busqueda.BuscarSinEsperar("UUID CSV"));
            }
        }

        [Fact]
        public void Busqueda_RepetidosPreguntaYVerDuplicadosDejaSoloLosRepetidos_ListaVaciaNoBusca()
        {
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.Principal))
            {
                const string l_Uno = "AAAAAAAA-0000-4000-8000-000000000001", l_Tres = "AAAAAAAA-0000-4000-8000-000000000003";
                // The checkbox is set through Pantalla.Correr, on the forms thread; while it is
                // checked, the search keeps only repeated values.
                Pantalla.Correr(() => Pantalla.Campo<System.Windows.Forms.CheckBox>(l_Busqueda.Forma, "VerDuplicadoscheckBox").Checked = true);

                // l_Uno appears twice and l_Tres once, so the duplicate prompt appears once; with
                // no answer queued the search continues and returns only l_Uno rows.
                var l_Duplicados = l_Busqueda.Buscar("UUID", l_Uno, l_Tres, l_Uno);

                Assert.Equal(new[] { "Existen UUID´s repetidos, ¿Desea continuar?" }, Pantalla.Mensajes);
                Assert.All(Columna(l_Duplicados, "UUID"), u => Assert.Equal(l_Uno, u));
                Assert.NotEmpty(Columna(l_Duplicados, "UUID"));
                // With the checkbox still checked, a list without repeats returns one placeholder
                // row whose RAZONSOCIALRECEPTOR says there are no repeated UUIDs.
                Assert.Equal(new[] { "No existen UUID repetidos" }, Columna(l_Busqueda.BuscarSinEsperar("UUID", "NO-EXISTE"), "RAZONSOCIALRECEPTOR"));

                // Answering No to the duplicate prompt stops the search, and an empty value list
                // never starts one; both calls return null.
                Pantalla.Respuestas.Enqueue(System.Windows.Forms.DialogResult.No);
                Assert.Null(l_Busqueda.BuscarSinEsperar("UUID", l_Uno, l_Uno));
                Assert.Null(l_Busqueda.BuscarSinEsperar("UUID"));
            }
        }

        [Fact]
        public void Busqueda_CanceladasOcultasHastaMostrarlas_ProcedimientoCreadoYLuegoAlterado()
        {
            const string l_Vigente = "AAAAAAAA-0000-4000-8000-000000000001", l_Cancelada = "AAAAAAAA-0000-4000-8000-000000000002";
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.Principal))
            {
                // Cancelled documents are hidden by default, so the cancelled UUID is reported as
                // not found.
                Assert.Equal(new[] { "Empresa Ejemplo", "No se encontro el UUID" }, Columna(l_Busqueda.Buscar("UUID", l_Vigente, l_Cancelada), "RAZONSOCIALEMISOR"));
                // The first search leaves both the stored procedure and the work table in
                // sysobjects.
                Assert.Equal(2, Convert.ToInt32(Escalar("SELECT COUNT(*) FROM sysobjects WHERE name IN ('usp_RPT_BUSQUEDAAVANZADATRISA', 'TablaBusquedaAvanzada')")));

                l_Busqueda.Oprimir("ShowCancelledbarButtonItem");
                // Pantalla.Esperar runs on the forms thread and waits until the rerun triggered by
                // the button has set Resultado.
                Pantalla.Correr(() => Pantalla.Esperar(() => l_Busqueda.Resultado != null));
                Assert.Equal(new[] { "Empresa Ejemplo", "Empresa Ejemplo" }, Columna(l_Busqueda.Resultado, "RAZONSOCIALEMISOR"));
                Assert.Equal(new[] { l_Vigente, l_Cancelada }, Columna(l_Busqueda.Resultado, "UUID"));
            }
        }

        [Fact]
        public void Diseños_SeGuardanPorSateliteYOrigenYSeRestauran()
        {
            // The base constructor makes the startup path the current directory, so saving and
            // restoring layouts both use this Temp folder.
            string l_Temp = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Temp");
            Action l_Borrar = () =>
            {
                // Deletes only this form's layout files; if there is no Temp folder, there is
                // nothing to delete.
                foreach (string l_Archivo in System.IO.Directory.Exists(l_Temp) ? System.IO.Directory.GetFiles(l_Temp, "vxanc740010_*.xml") : new string[0])
                    System.IO.File.Delete(l_Archivo);
            };
            l_Borrar();
            try
            {
                // Opening and disposing a Principal search writes one layout per origin, named by
                // number and lower-case origin.
                using (new FormaBusqueda(SatelliteType.Principal)) { }

                string l_Recibos = System.IO.Path.Combine(l_Temp, "vxanc740010_1_recibos de nómina.xml");
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(l_Temp, "vxanc740010_1_clientes.xml")));
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(l_Temp, "vxanc740010_1_proveedores.xml")));
                Assert.Contains("Caption=\"Neto\"", System.IO.File.ReadAllText(l_Recibos));

                string l_Clientes = System.IO.Path.Combine(l_Temp, "vxanc740010_1_clientes.xml");
                // The clients layout is edited on disk; reopening the form shows the edited UUID
                // caption, so layouts are read back when the form loads.
                System.IO.File.WriteAllText(l_Clientes, System.IO.File.ReadAllText(l_Clientes).Replace("Caption=\"UUID\"", "Caption=\"Folio fiscal\""));
                using (var l_Busqueda = new FormaBusqueda(SatelliteType.Principal))
                    Assert.Equal("Folio fiscal", l_Busqueda.Vista.Columns["UUID"].Caption);
            }
            finally
            {
                // los diseños quedan en la carpeta del ejecutor: las demas pruebas no heredan este
                l_Borrar();
            }
        }
    }
}
