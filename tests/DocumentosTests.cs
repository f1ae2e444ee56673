/*
 * Drives the advanced search form through FormaBusqueda to view and download a document's XML, its
 * PDF, its print format and its cancellation acknowledgments, then checks the messages collected
 * in Pantalla.Mensajes, the files written and the database rows. Each test opens the form for one
 * satellite type, searches by UUID with canceled rows shown, selects rows by UUID and clicks one
 * ribbon button. The XML viewer is captured through Pantalla.AlMostrar, and download folders are
 * queued on Pantalla.Rutas before the click that uses them. The class-level strings are sample
 * UUIDs, and each test gets fresh sample data from its constructor.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AuditaNETCalmera.Forms;
using AuditaNETCoreCalmera.EntityObjects;
using DevExpress.XtraBars;
using Xunit;

namespace AuditaNETCalmera.Tests
{
    /// <summary>
    /// Ver y descargar los documentos desde la busqueda (xANC740010): XML, PDF, formato de impresion y
    /// acuses de cancelacion, con los botones de la forma como la abre ANTR.
    /// </summary>
    public class DocumentosTests : BaseDatos
    {
        /// <summary>
        /// The A UUIDs are searched with SatelliteType.Principal and the B UUIDs with
        /// SatelliteType.Guardata. The tests expect the sample data to already hold these
        /// documents, except B3, which one test inserts.
        /// </summary>
        private const string A1 = "AAAAAAAA-0000-4000-8000-000000000001", A2 = "AAAAAAAA-0000-4000-8000-000000000002",
            A3 = "AAAAAAAA-0000-4000-8000-000000000003", A4 = "AAAAAAAA-0000-4000-8000-000000000004",
            B1 = "BBBBBBBB-0000-4000-8000-000000000001", B2 = "BBBBBBBB-0000-4000-8000-000000000002", B3 = "BBBBBBBB-0000-4000-8000-000000000003";
        /// <summary>
        /// The acknowledgment has a line break and an indent between its tags. The download test
        /// expects them removed in the written file, while the viewer test expects the same text as
        /// stored.
        /// </summary>
        private const string Acuse = "<Acuse Fecha=\"2024-02-01\">\r\n  <Folios UUID=\"" + B1 + "\" />\r\n</Acuse>";

        /// <summary>
        /// xUnit builds a new instance for each test, so CargarMuestra reloads the sample rows
        /// before every test.
        /// </summary>
        public DocumentosTests()
        {
            CargarMuestra();
        }

        /// <summary>Abre la busqueda mostrando tambien las canceladas y busca esos UUID.</summary>
        private static FormaBusqueda Abrir(SatelliteType p_Satelite, params string[] p_Uuids)
        {
            var l_Busqueda = new FormaBusqueda(p_Satelite);
            // The flag is set before searching so that the grid also returns canceled documents,
            // which the acknowledgment tests rely on.
            Pantalla.Correr(() => l_Busqueda.Forma.m_IsCancelledVisible = true);
            l_Busqueda.Buscar("UUID", p_Uuids);
            return l_Busqueda;
        }

        /// <summary>El texto del visor de XML cada vez que se abre (y lo cierra).</summary>
        private static StringBuilder Visor()
        {
            var l_Textos = new StringBuilder();
            // Replaces any earlier handler: each form shown afterwards is cast to xANV100010, its
            // XMLTextBox text is appended, and the form is closed right away so the click that
            // opened it can return. An empty result therefore means the viewer never opened.
            Pantalla.AlMostrar = f =>
            {
                l_Textos.Append(Pantalla.Campo<Control>((xANV100010)f, "XMLTextBox").Text);
                f.Close();
            };
            return l_Textos;
        }

        private static string Carpeta()
        {
            // A new GUID folder per call keeps runs apart, so a check on the file list sees only
            // this test's downloads.
            string l_Carpeta = Path.Combine(Path.GetTempPath(), "DocumentosTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(l_Carpeta);
            Pantalla.Rutas.Enqueue(l_Carpeta);
            return l_Carpeta;
        }

        /// <summary>Cuantos codigos QR se han guardado en la base (la identidad no retrocede al borrarlos).</summary>
        private int QRGuardados()
        {
            // Inserts a probe row and reads its identity minus one. Because deletes do not roll
            // the identity back, this counts every row ever inserted. For example, three QR rows
            // inserted and deleted give identity 4, which returns 3. The probe row itself stays,
            // so this belongs only at the end of a test.
            return Convert.ToInt32(Escalar("INSERT INTO dbeFact_QRCode (IdLibro, IdDocumento) VALUES (0, 0); SELECT SCOPE_IDENTITY()")) - 1;
        }

        [Fact]
        public void VerXML_UnRenglon_MuestraElXMLGuardado()
        {
            var l_Visor = Visor();
            using (var l_Busqueda = Abrir(SatelliteType.Principal, A1))
            {
                l_Busqueda.Marcar(A1);
                l_Busqueda.Oprimir("VerXMLbarButtonItem");
            }

            Assert.Empty(Pantalla.Mensajes);
            Assert.Contains("Folio=\"100\"", l_Visor.ToString());
            Assert.Contains("UUID=\"" + A1 + "\"", l_Visor.ToString());
        }

        [Fact]
        public void VerXML_RenglonNoEncontradoSinXMLOVarios_DaSuMensajeSinAbrirElVisor()
        {
            // A3's XML is set to whitespace only, so the form treats it as having no XML.
            Ejecutar("UPDATE dbgMaestraSAT SET XML = @XML WHERE UUID = @UUID", "@XML", "  \r\n ", "@UUID", A3);
            var l_Visor = Visor();
            using (var l_Busqueda = Abrir(SatelliteType.Principal, A1, A3, "NO-EXISTE"))
            {
                // Three clicks: a UUID the search did not find, a row with blank XML, and two rows
                // at once. Each is expected to give a different message, in that order.
                foreach (var l_Marcados in new[] { new[] { "NO-EXISTE" }, new[] { A3 }, new[] { A1, A3 } })
                {
                    l_Busqueda.Marcar(l_Marcados);
                    l_Busqueda.Oprimir("VerXMLbarButtonItem");
                }
            }

            Assert.Equal(3, Pantalla.Mensajes.Count);
            Assert.StartsWith("El registro seleccionado no contiene el XML." + Environment.NewLine, Pantalla.Mensajes[0]);
            Assert.StartsWith("El registro seleccionado no contiene el XML. Algunas ocaciones", Pantalla.Mensajes[1]);
            Assert.StartsWith("Solo debe seleccionar un xml", Pantalla.Mensajes[2]);
            // An empty capture proves the viewer never opened for any of the three.
            Assert.Equal("", l_Visor.ToString());
        }

        [Fact]
        public void DescargarXML_UnArchivoPorRenglonConElNombreDelFormato_YCuentaLosQueNoTienen()
        {
            // Guardata nombra los archivos con SERIEFOLIO; un tercer documento no tiene XML.
            Ejecutar("INSERT INTO dbgMaestra (UUID, Anio, Mes, Origen, TipoComprobante, Serie, Folio, RFCEmisor, RazonSocialEmisor, RFCReceptor, Moneda, TipoCambio, Total) " +
                     "VALUES (@UUID, 2024, 'Marzo', 'Clientes', 'ingreso', 'G', '502', 'EKU9003173C9', 'Empresa Ejemplo', 'XAXX010101000', 'MXN', 1, 10)", "@UUID", B3);
            // B2's original XML is kept to compare against the downloaded file.
            string l_XML = Escalar("SELECT XML FROM dbgMaestra WHERE UUID = @UUID", "@UUID", B2).ToString();
            Ejecutar("UPDATE dbgMaestra SET XML = @XML WHERE UUID = @UUID", "@XML", l_XML.Replace("><", ">\r\n  <"), "@UUID", B2);
            // The new folder is queued before the click, and the assertions read the downloaded
            // files from it.
            string l_Carpeta = Carpeta();
            using (var l_Busqueda = Abrir(SatelliteType.Guardata, B1, B2, B3, "NO-EXISTE"))
            {
                // Four rows are selected, but only B1 and B2 have XML. B3 (no XML) and NO-EXISTE
                // make up the count of 2 in the message.
                l_Busqueda.Marcar(B1, B2, B3, "NO-EXISTE");
                l_Busqueda.Oprimir("DownloadXMLbarButtonItem");
            }

            // The files are named by series and folio, so B3 would have been G502 but is absent.
            Assert.Equal(new[] { "G500.xml", "G501.xml" }, Directory.GetFiles(l_Carpeta).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(Escalar("SELECT XML FROM dbgMaestra WHERE UUID = @UUID", "@UUID", B1), File.ReadAllText(Path.Combine(l_Carpeta, "G500.xml")));
            Assert.Equal(l_XML, File.ReadAllText(Path.Combine(l_Carpeta, "G501.xml")));
            Assert.Equal(new[] { "Descarga completada, No se descargaron 2 archivos." }, Pantalla.Mensajes);
        }

        [Fact]
        public void VerPDF_SinAdjuntoGuardaElElegido_YLaSiguienteVezLoEscribeEnTempYLoAbre()
        {
            byte[] l_Pdf = Encoding.ASCII.GetBytes("%PDF-1.4 adjunto " + Guid.NewGuid());
            // The PDF bytes include a GUID, so a match can only come from this test's file.
            string l_Archivo = Path.Combine(Path.GetTempPath(), "DocumentosTests", Guid.NewGuid().ToString("N") + ".pdf");
            Directory.CreateDirectory(Path.GetDirectoryName(l_Archivo));
            File.WriteAllBytes(l_Archivo, l_Pdf);
            string l_Temp = Path.Combine(Application.StartupPath, "Temp", "A100.pdf");
            File.Delete(l_Temp);
            using (var l_Busqueda = Abrir(SatelliteType.Principal, A1))
            {
                // El diseñador deja este boton oculto y deshabilitado; la prueba lo habilita para oprimirlo.
                Pantalla.Correr(() => Pantalla.Campo<BarButtonItem>(l_Busqueda.Forma, "VerPDFBarButtonItem").Enabled = true);
                // Queued as the file picked when the form offers to attach a PDF. The stored
                // FILEDATA must then equal these bytes.
                Pantalla.Rutas.Enqueue(l_Archivo);
                l_Busqueda.Marcar(A1);
                l_Busqueda.Oprimir("VerPDFBarButtonItem");

                Assert.Equal(new[] { "Este documento no tiene un PDF adjunto, ¿desea agregar uno?" }, Pantalla.Mensajes);
                // The attachment is found through the IdPDF that the form set on A1's row.
                var l_Adjunto = Tabla("SELECT a.PROGRAMSEC, a.FILENAME, a.FILEDATA FROM dbFILE_ATTACH a JOIN dbgMaestraSAT m ON m.IdPDF = a.ID WHERE m.UUID = @UUID", "@UUID", A1).Rows[0];
                Assert.Equal("A100.pdf", l_Adjunto["FILENAME"]);
                Assert.Equal(l_Pdf, (byte[])l_Adjunto["FILEDATA"]);

                Pantalla.Mensajes.Clear();
                // A1 now has an attachment, so this click writes it to the startup Temp folder
                // instead of asking again.
                l_Busqueda.Oprimir("VerPDFBarButtonItem");
            }

            // Abrir un archivo falla en estas maquinas: se avisa y el archivo queda en Temp.
            Assert.Single(Pantalla.Mensajes);
            Assert.Equal(l_Pdf, File.ReadAllBytes(l_Temp));
        }

        [Fact]
        public void DescargarPDF_ElAdjuntoOElGeneradoDelReporteDeComprobanteORecibo_ConSusQRQuitados()
        {
            byte[] l_Pdf = Encoding.ASCII.GetBytes("%PDF-1.4 adjunto");
            // The insert and the update run in one batch so that SCOPE_IDENTITY links A1 to the
            // attachment just created.
            Ejecutar("INSERT INTO dbFILE_ATTACH (PROGRAMSEC, IDSEC, ATTACHDATE, FILENAME, CONTENTTYPE, FILEDATA) VALUES ('GuardataPDF', 1, GETDATE(), 'A100.pdf', 'PDF', @Datos); " +
                     "UPDATE dbgMaestraSAT SET IdPDF = SCOPE_IDENTITY() WHERE UUID = @UUID", "@Datos", l_Pdf, "@UUID", A1);
            // Giving A4 a SelloCFD row is what the assertions at 172–174 expect to make it print
            // with the receipt report instead of the voucher report.
            Ejecutar("INSERT INTO dbgComprobanteSATENC (IdMaestra, SelloCFD) SELECT ID, 'SELLORECIBO' FROM dbgMaestraSAT WHERE UUID = @UUID", "@UUID", A4);
            string l_Carpeta = Carpeta();
            using (var l_Busqueda = Abrir(SatelliteType.Principal, A1, A2, A4))
            {
                l_Busqueda.Marcar(A1, A2, A4);
                l_Busqueda.Oprimir("DownLoadPDFbarButtonItem");
            }

            Assert.Equal(new[] { "Archivos descargados correctamente." }, Pantalla.Mensajes);
            // A1 has an attachment, so its file holds exactly those bytes. A2 and A4 are generated
            // from reports, and their text names the report and the dbgMaestraSAT ID.
            Assert.Equal(l_Pdf, File.ReadAllBytes(Path.Combine(l_Carpeta, A1 + ".PDF")));
            string l_Comprobante = File.ReadAllText(Path.Combine(l_Carpeta, A2 + ".PDF"));
            Assert.Contains("(Report: GetComprobantesSAT)", l_Comprobante);
            Assert.Contains("(@gMaestraIds = 2)", l_Comprobante);
            string l_Recibo = File.ReadAllText(Path.Combine(l_Carpeta, A4 + ".PDF"));
            Assert.Contains("(Report: GetRecibosSAT)", l_Recibo);
            Assert.Contains("(@gMaestraIds = 4)", l_Recibo);
            // No QR rows remain, yet QRGuardados reports 3, one for each downloaded document. So
            // QR rows were written and then removed even for the attached PDF.
            Assert.Equal(0, Convert.ToInt32(Escalar("SELECT COUNT(*) FROM dbeFact_QRCode")));
            Assert.Equal(3, QRGuardados());
        }

        [Fact]
        public void FormatoImpresion_CorreElReporteConLaListaDeIds_ConLosQRPuestosYQuitados()
        {
            using (var l_Busqueda = Abrir(SatelliteType.Principal, A1, A2))
            {
                l_Busqueda.Marcar(A1, A2);
                l_Busqueda.Oprimir("VerPrintFormatBarButtonItem");
            }

            // El PDF se escribe en Temp; abrirlo falla en estas maquinas y el aviso da su ruta.
            string l_Aviso = Assert.Single(Pantalla.Mensajes);
            // Cuts the path out of the notice, between the fixed prefix and the ", pero no fue
            // posible abrirlo" suffix.
            string l_Ruta = l_Aviso.Substring("El reporte se guardó en ".Length, l_Aviso.IndexOf(", pero no fue posible abrirlo") - "El reporte se guardó en ".Length);
            string l_Pdf = File.ReadAllText(l_Ruta);
            Assert.Contains("(Report: GetComprobantesSAT)", l_Pdf);
            // Both selected IDs go to one report run as a comma-joined list, and two QR rows are
            // written and removed.
            Assert.Contains("(@gMaestraIds = 1,2)", l_Pdf);
            Assert.Equal(0, Convert.ToInt32(Escalar("SELECT COUNT(*) FROM dbeFact_QRCode")));
            Assert.Equal(2, QRGuardados());
        }

        [Fact]
        public void PDFs_RenglonesSinSelloSinDocumentoOVarios_SeCuentanOSeAvisan()
        {
            Ejecutar("INSERT INTO dbFILE_ATTACH (PROGRAMSEC, IDSEC, ATTACHDATE, FILENAME, FILEDATA) VALUES ('GuardataPDF', 3, GETDATE(), 'P1.pdf', 0x01)");
            Ejecutar("UPDATE dbgMaestraSAT SET IdPDF = (SELECT MAX(ID) FROM dbFILE_ATTACH) WHERE UUID = @UUID", "@UUID", A3);
            string l_Carpeta = Carpeta();
            using (var l_Busqueda = Abrir(SatelliteType.Principal, A1, A3, A4, "NO-EXISTE"))
            {
                // Sin sello (A3, aunque tenga PDF adjunto; A4) o sin documento: nada se descarga y se cuentan.
                l_Busqueda.Marcar(A3, A4, "NO-EXISTE");
                l_Busqueda.Oprimir("DownLoadPDFbarButtonItem");
                // Nothing is written, not even A3's attached PDF.
                Assert.Empty(Directory.GetFiles(l_Carpeta));
                Assert.Equal(new[] { "Descarga completada, No se descargaron 3 archivos." }, Pantalla.Mensajes);

                // Sin nada imprimible no corre el reporte.
                Pantalla.Mensajes.Clear();
                l_Busqueda.Marcar(A3, "NO-EXISTE");
                l_Busqueda.Oprimir("VerPrintFormatBarButtonItem");
                // The message begins with a space and counts both rows.
                Assert.Equal(new[] { " No se puede visualizar 2 archivos." }, Pantalla.Mensajes);

                // Ver PDF: uno solo a la vez; si no se quiere adjuntar, nada se guarda.
                Pantalla.Mensajes.Clear();
                // The designer leaves this button hidden and disabled, as noted in the other PDF
                // test.
                Pantalla.Correr(() => Pantalla.Campo<BarButtonItem>(l_Busqueda.Forma, "VerPDFBarButtonItem").Enabled = true);
                l_Busqueda.Marcar(A1, A4);
                l_Busqueda.Oprimir("VerPDFBarButtonItem");
                // Marcar only adds to the selection, so it is cleared before marking A1 alone.
                Pantalla.Correr(() => l_Busqueda.Vista.ClearSelection());
                Pantalla.Respuestas.Enqueue(DialogResult.No);
                l_Busqueda.Marcar(A1);
                l_Busqueda.Oprimir("VerPDFBarButtonItem");
            }

            Assert.Equal(2, Pantalla.Mensajes.Count);
            Assert.StartsWith("Solamente se puede seleccionar un comprobante", Pantalla.Mensajes[0]);
            Assert.Equal("Este documento no tiene un PDF adjunto, ¿desea agregar uno?", Pantalla.Mensajes[1]);
            Assert.Equal(DBNull.Value, Escalar("SELECT IdPDF FROM dbgMaestraSAT WHERE UUID = @UUID", "@UUID", A1));
            Assert.Equal(0, Convert.ToInt32(Escalar("SELECT COUNT(*) FROM dbeFact_QRCode")));
        }

        [Fact]
        public void VerAcuse_Cancelado_MuestraSuAcuse()
        {
            // Marks B1 canceled with the indented acknowledgment.
            Ejecutar("UPDATE dbgMaestra SET Cancelado = 1, AcuseCancelado = @Acuse WHERE UUID = @UUID", "@Acuse", Acuse, "@UUID", B1);
            var l_Visor = Visor();
            using (var l_Busqueda = Abrir(SatelliteType.Guardata, B1))
            {
                l_Busqueda.Marcar(B1);
                l_Busqueda.Oprimir("VerACBarButtonItem");
            }

            Assert.Empty(Pantalla.Mensajes);
            Assert.Contains("<Folios UUID=\"" + B1 + "\" />", l_Visor.ToString());
            // The viewer receives the acknowledgment from its first tag, as the row stores it.
            Assert.StartsWith("<Acuse Fecha=\"2024-02-01\">", l_Visor.ToString());
        }

        [Fact]
        public void DescargarAcuses_EscribeElAcuseDeCadaRenglonConElNombreDelFormato()
        {
            Ejecutar("UPDATE dbgMaestra SET Cancelado = 1, AcuseCancelado = @Acuse WHERE UUID = @UUID", "@Acuse", Acuse, "@UUID", B1);
            // B2 gets a minimal acknowledgment, so both rows are downloadable.
            Ejecutar("UPDATE dbgMaestra SET Cancelado = 1, AcuseCancelado = '<Acuse />' WHERE UUID = @UUID", "@UUID", B2);
            string l_Carpeta = Carpeta();
            using (var l_Busqueda = Abrir(SatelliteType.Guardata, B1, B2))
            {
                l_Busqueda.Marcar(B1, B2);
                l_Busqueda.Oprimir("DescargarACBarButtonItem");
            }

            Assert.Equal(new[] { "Archivos descargados correctamente." }, Pantalla.Mensajes);
            // The file holds B1's acknowledgment without the line break and indent it was stored
            // with.
            Assert.Equal("<Acuse Fecha=\"2024-02-01\"><Folios UUID=\"" + B1 + "\" /></Acuse>", File.ReadAllText(Path.Combine(l_Carpeta, "G500.xml")));
            Assert.Equal("<Acuse />", File.ReadAllText(Path.Combine(l_Carpeta, "G501.xml")));
        }

        [Fact]
        public void Acuses_SoloConFacturakEnGuardata_YConAvisoSiNoEstaCanceladoONoTieneAcuse()
        {
            Ejecutar("UPDATE dbgMaestra SET Cancelado = 1, AcuseCancelado = @Acuse WHERE UUID = @UUID", "@Acuse", Acuse, "@UUID", B1);
            // Under the Principal satellite the view-acknowledgment button is never shown.
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.Principal))
                Assert.Equal(BarItemVisibility.Never, Pantalla.Campo<BarButtonItem>(l_Busqueda.Forma, "VerACBarButtonItem").Visibility);
            var l_Visor = Visor();
            string l_Carpeta = Carpeta();
            using (var l_Busqueda = Abrir(SatelliteType.Guardata, B1, B2))
            {
                Assert.Equal(BarItemVisibility.Always, Pantalla.Campo<BarButtonItem>(l_Busqueda.Forma, "VerACBarButtonItem").Visibility);
                Assert.Equal(BarItemVisibility.Always, Pantalla.Campo<BarButtonItem>(l_Busqueda.Forma, "DescargarACBarButtonItem").Visibility);
                l_Busqueda.Marcar(B2);
                // B2 is not canceled yet, which gives the first message.
                l_Busqueda.Oprimir("VerACBarButtonItem");
                // The row changes while the form stays open. The next click reads the new value
                // without a new search and gives the no-acknowledgment message.
                Ejecutar("UPDATE dbgMaestra SET Cancelado = 1 WHERE UUID = @UUID", "@UUID", B2);
                l_Busqueda.Marcar(B2);
                l_Busqueda.Oprimir("VerACBarButtonItem");
                l_Busqueda.Marcar(B1, B2);
                l_Busqueda.Oprimir("DescargarACBarButtonItem");
            }
            // With dbAPPEXT_ASSEMBLY emptied, the download button is hidden even under Guardata.
            // So its visibility depends on that table as well as on the satellite.
            Ejecutar("DELETE FROM dbAPPEXT_ASSEMBLY");
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.Guardata))
                Assert.Equal(BarItemVisibility.Never, Pantalla.Campo<BarButtonItem>(l_Busqueda.Forma, "DescargarACBarButtonItem").Visibility);

            Assert.Equal(new[]
            {
                "Este comprobante no está cancelado",
                "Este comprobante no tiene Acuse de Cancelación." + Environment.NewLine + "Verifique si el comprobante fue Importado de Facturak a Guardata",
                "La factura con UUID [" + B2 + "] no contiene Acuse de Cancelación." + Environment.NewLine + "Verifique si el comprobante fue Importado de Facturak a Guardata"
            }, Pantalla.Mensajes);
            // The viewer never opened for either rejected click.
            Assert.Equal("", l_Visor.ToString());
            Assert.Equal(new[] { "G500.xml" }, Directory.GetFiles(l_Carpeta).Select(Path.GetFileName));
        }
    }
}
