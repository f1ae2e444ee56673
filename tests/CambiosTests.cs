/*
 * Presses the search buttons that change stored documents and checks the tables they write, on a
 * fresh database with the sample rows. Each test opens a FormaBusqueda, searches by UUID, marks
 * rows with Marcar and presses a bar button. It then reads the satellite's master and log tables
 * through Campo and Bitacora. Dialogs opened by a button are handled through AlMostrar: the test's
 * action runs on each dialog, the dialog is closed, and every dialog is kept in m_Dialogos until
 * Dispose frees them on the forms thread. Buttons that repeat the search go through
 * OprimirYEsperar so the assertions see the new result.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using AuditaNETCalmera.Forms;
using AuditaNETCalmera.Forms.Grupos;
using AuditaNETCoreCalmera.EntityObjects;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using LORVAVEX.MINETRA.Satelites.Guardata.BusinessLogic;
using Xunit;

namespace AuditaNETCalmera.Tests
{
    /// <summary>
    /// Los botones de la busqueda avanzada (xANC740010) que cambian los documentos guardados:
    /// cancelar, validar ante el SAT, desmarcar poliza, cambiar de mes o año, agrupacion y grupos.
    /// </summary>
    public class CambiosTests : BaseDatos, IDisposable
    {
        /// <summary>
        /// The queries below read the Uuid values from dbgMaestraSAT, the AuditaNET master, and the
        /// Guardata values from dbgMaestra.
        /// </summary>
        private const string Uuid1 = "AAAAAAAA-0000-4000-8000-000000000001", Uuid2 = "AAAAAAAA-0000-4000-8000-000000000002",
            Uuid3 = "AAAAAAAA-0000-4000-8000-000000000003", Guardata1 = "BBBBBBBB-0000-4000-8000-000000000001", Guardata2 = "BBBBBBBB-0000-4000-8000-000000000002";

        public CambiosTests()
        {
            CargarMuestra();
        }

        /// <summary>
        /// xUnit creates one instance per test, so each test has its own list, filled as dialogs
        /// appear.
        /// </summary>
        private readonly List<Form> m_Dialogos = new List<Form>();

        /// <summary>
        /// Lo que se hace con cada dialogo que abre la busqueda, en un mensaje aparte (para que sus avisos
        /// se contesten); despues el dialogo se cierra, si sigue abierto. Se liberan al final: la busqueda
        /// no libera todos, y Mono falla si los libera su finalizador.
        /// </summary>
        private void AlMostrar(Action<Form> p_Accion)
        {
            // Replaces any earlier hook, so only the last AlMostrar call in a test applies.
            Pantalla.AlMostrar = p_Forma =>
            {
                m_Dialogos.Add(p_Forma);
                // The action runs once the dialog is pumping messages, so the message boxes it
                // raises can be answered; Close handles the case where the action left the dialog
                // open.
                p_Forma.BeginInvoke(new Action(() => { p_Accion(p_Forma); p_Forma.Close(); }));
            };
        }

        public void Dispose()
        {
            // The dialogs are freed through Pantalla.Correr, on the forms thread that created
            // them.
            Pantalla.Correr(() => m_Dialogos.ForEach(l_Forma => l_Forma.Dispose()));
        }

        /// <summary>Un campo del documento con ese UUID en la maestra del satelite.</summary>
        private object Campo(string p_Tabla, string p_Uuid, string p_Campo)
        {
            // Table and field are joined into the SQL text, so a caller can pass an expression
            // such as ISNULL(AgrupacionId, 0); only the UUID is a parameter.
            return Escalar("SELECT " + p_Campo + " FROM " + p_Tabla + " WHERE UUID = @Uuid", "@Uuid", p_Uuid);
        }

        private string[] Bitacora(string p_Tabla)
        {
            // Each log row becomes 'Proceso|Archivo|Resultado|Tipo' in ID order, for example
            // 'Canceladas|G500.xml|Cancelada OK|Clientes'.
            return Tabla("SELECT Proceso, Archivo, Resultado, Tipo FROM " + p_Tabla + " ORDER BY ID").Rows.Cast<DataRow>()
                .Select(r => string.Join("|", r.ItemArray)).ToArray();
        }

        /// <summary>
        /// La direccion del servicio de estado del SAT, del .config de las pruebas: Mono busca los ajustes
        /// del ensamblado (My.Settings) junto al ensamblado de entrada, que el dominio de las pruebas no tiene.
        /// </summary>
        private static void DireccionServicioSAT()
        {
            var l_Config = new XmlDocument();
            l_Config.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            // The settings class is found by reflection through its type name and its Default
            // instance; the setting is overwritten there with the value from the test .config, so
            // the SAT calls use that address.
            var l_Ajustes = (ApplicationSettingsBase)typeof(CLS_ComprobanteBAL).Assembly.GetType("LORVAVEX.MINETRA.Satelites.GuardataCalmera.Core.My.MySettings").GetProperty("Default").GetValue(null);
            l_Ajustes["ConsultaCFDIService"] = l_Config.SelectSingleNode("//setting[@name='ConsultaCFDIService']/value").InnerText;
        }

        /// <summary>Oprime el boton y espera a que la busqueda que pudo lanzar termine.</summary>
        private static void OprimirYEsperar(FormaBusqueda p_Busqueda, string p_Boton)
        {
            p_Busqueda.Oprimir(p_Boton);
            // Waits for both a non-null Resultado and the form's bEnableEvents flag, read by name,
            // to be true.
            Pantalla.Correr(() => Pantalla.Esperar(() => p_Busqueda.Resultado != null && Pantalla.Campo<bool>(p_Busqueda.Forma, "bEnableEvents")));
        }

        [Fact]
        public void Cancelar_Guardata_MarcaLosSeleccionadosLosRegistraYRepiteLaBusqueda()
        {
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.Guardata))
            {
                l_Busqueda.Buscar("UUID", Guardata1, Guardata2);
                // Only Guardata1 is marked; the cancel confirmation has no queued answer, so the
                // cancel goes ahead.
                l_Busqueda.Marcar(Guardata1);
                OprimirYEsperar(l_Busqueda, "CancelarbarButtonItem");

                Assert.Equal(new[] { "Confirma que desea cancelar los documentos seleccionados?" }, Pantalla.Mensajes);
                // The marked document gets Cancelado true and Informacion 'Cancelado', while the
                // unmarked one keeps Cancelado false.
                Assert.Equal((true, "Cancelado"), (Convert.ToBoolean(Campo("dbgMaestra", Guardata1, "Cancelado")), Campo("dbgMaestra", Guardata1, "Informacion")));
                Assert.False(Convert.ToBoolean(Campo("dbgMaestra", Guardata2, "Cancelado")));
                Assert.Equal(new[] { "Canceladas|G500.xml|Cancelada OK|Clientes" }, Bitacora("dbgBitacora"));
                // La busqueda se repite y oculta el cancelado.
                Assert.Equal("No se encontro el UUID", l_Busqueda.Resultado.Rows[0]["RAZONSOCIALEMISOR"]);
            }
        }

        [Fact]
        public void Cancelar_TodoSeleccionadoONoConfirmado_NoCambiaNada()
        {
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.Guardata))
            {
                l_Busqueda.Buscar("UUID", Guardata1, Guardata2);
                // With every row of the result marked, the button does nothing and shows no
                // message.
                l_Busqueda.Marcar(Guardata1, Guardata2);
                l_Busqueda.Oprimir("CancelarbarButtonItem");
                Assert.Empty(Pantalla.Mensajes);

                // The selection is cleared on the forms thread before a single row is marked.
                Pantalla.Correr(() => l_Busqueda.Vista.ClearSelection());
                l_Busqueda.Marcar(Guardata2);
                // Answering No to the only confirmation leaves the master and the log unchanged.
                Pantalla.Respuestas.Enqueue(DialogResult.No);
                l_Busqueda.Oprimir("CancelarbarButtonItem");
                Assert.Single(Pantalla.Mensajes);

                Assert.Equal(0, Convert.ToInt32(Escalar("SELECT COUNT(*) FROM dbgMaestra WHERE Cancelado = 1")));
                Assert.Empty(Bitacora("dbgBitacora"));
            }
        }

        [Fact]
        public void ValidarVsSAT_CancelaLoCanceladoEnElSATValidaLoVigenteYCuentaLoNoEncontrado()
        {
            // Set before the search, so that validation calls the configured service.
            DireccionServicioSAT();
            // Uuid3 is marked cancelled in the system beforehand; after validation it is stored as
            // 'Documento Válido'.
            Ejecutar("UPDATE dbgMaestraSAT SET Cancelado = 1, Informacion = 'Cancelado' WHERE UUID = @Uuid", "@Uuid", Uuid3);
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.AuditaNET))
            {
                l_Busqueda.Buscar("UUID", Uuid1, Uuid2, Uuid3);
                // Uuid2 is cancelled in the sample and Uuid3 was just cancelled, so both stay
                // hidden until cancelled rows are shown; only then can all three be marked.
                OprimirYEsperar(l_Busqueda, "ShowCancelledbarButtonItem");
                l_Busqueda.Marcar(Uuid1, Uuid2, Uuid3);
                OprimirYEsperar(l_Busqueda, "ValidarVsSATBarButtonItem");

                Assert.Equal((true, "Cancelado"), (Convert.ToBoolean(Campo("dbgMaestraSAT", Uuid1, "Cancelado")), Campo("dbgMaestraSAT", Uuid1, "Informacion")));
                Assert.Equal((true, "Cancelado"), (Convert.ToBoolean(Campo("dbgMaestraSAT", Uuid2, "Cancelado")), Campo("dbgMaestraSAT", Uuid2, "Informacion")));
                Assert.Equal((false, "Documento Válido"), (Convert.ToBoolean(Campo("dbgMaestraSAT", Uuid3, "Cancelado")), Campo("dbgMaestraSAT", Uuid3, "Informacion")));
                // The three counts arrive together in one summary message.
                string l_Resumen = Assert.Single(Pantalla.Mensajes);
                Assert.Contains("1 comprobantes cancelados en SAT.", l_Resumen);
                Assert.Contains("2 comprobantes cancelados en el Sistema.", l_Resumen);
                Assert.Contains("1 comprobantes NO encontrados en el SAT.", l_Resumen);
                // La busqueda se repite con los estados guardados.
                Assert.Equal(new[] { true, true, false }, l_Busqueda.Resultado.Rows.Cast<DataRow>().Select(r => Convert.ToBoolean(r["CANCELADO"])));
            }
        }

        [Fact]
        public void ValidarVsSAT_SinSeleccion_LoAvisa()
        {
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.Guardata))
            {
                l_Busqueda.Buscar("UUID", Guardata1);
                // Nothing is marked, so only the warning appears; the wait still ends because the
                // earlier Buscar left a result.
                OprimirYEsperar(l_Busqueda, "ValidarVsSATBarButtonItem");
                Assert.Equal(new[] { "No se ha seleccionado ningún comprobante para validar." }, Pantalla.Mensajes);
            }
        }

        [Fact]
        public void DesmarcarPoliza_QuitaLaMarcaDeLosSeleccionados()
        {
            // Every Guardata document starts with a policy marked as generated and with a date.
            Ejecutar("UPDATE dbgMaestra SET PolizaGenerada = 1, FechaGeneracionPoliza = @Fecha", "@Fecha", new DateTime(2024, 2, 1));
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.Guardata))
            {
                l_Busqueda.Buscar("UUID", Guardata1, Guardata2);
                l_Busqueda.Marcar(Guardata1);
                l_Busqueda.Oprimir("DesmarcarPolizaBarButtonItem");

                // Only the marked row loses its flag, and its date becomes NULL; no confirmation
                // or message is shown.
                Assert.Equal((false, (object)DBNull.Value), (Convert.ToBoolean(Campo("dbgMaestra", Guardata1, "PolizaGenerada")), Campo("dbgMaestra", Guardata1, "FechaGeneracionPoliza")));
                Assert.True(Convert.ToBoolean(Campo("dbgMaestra", Guardata2, "PolizaGenerada")));
                Assert.Empty(Pantalla.Mensajes);
            }
        }

        [Fact]
        public void CambiarAnioMes_AuditaNET_MueveLosSeleccionadosYLosRegistraEnLaBitacoraSAT()
        {
            string l_Inicial = null;
            AlMostrar(p_Forma =>
            {
                var l_Forma = (xANC150010)p_Forma;
                // Records the dialog's starting month and year, expected to be 'Enero 2024',
                // before changing them to Junio 2023.
                l_Inicial = Pantalla.Campo<ComboBoxEdit>(l_Forma, "MonthComboBoxEdit").SelectedItem + " " + Pantalla.Campo<SpinEdit>(l_Forma, "AnioSpinEdit").EditValue;
                Pantalla.Campo<ComboBoxEdit>(l_Forma, "MonthComboBoxEdit").SelectedItem = "Junio";
                Pantalla.Campo<SpinEdit>(l_Forma, "AnioSpinEdit").EditValue = 2023;
                Pantalla.Campo<SimpleButton>(l_Forma, "AceptSimpleButton").PerformClick();
            });
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.AuditaNET))
            {
                l_Busqueda.Buscar("UUID", Uuid1, Uuid3);
                l_Busqueda.Marcar(Uuid1, Uuid3);
                OprimirYEsperar(l_Busqueda, "CambiarañoBarButtonItem");

                Assert.Equal("Enero 2024", l_Inicial);
                Assert.Equal(new[] { "Confirma que desea mover los registros seleccionados a otro ejercicio?" }, Pantalla.Mensajes);
                // Both marked rows move to Junio 2023.
                Assert.Equal(2, Convert.ToInt32(Escalar("SELECT COUNT(*) FROM dbgMaestraSAT WHERE Anio = 2023 AND Mes = 'Junio'")));
                // For AuditaNET, one entry per document goes to dbgBitacoraSAT with its file and
                // origin, and dbgBitacora stays empty.
                Assert.Equal(new[] { "Cambiar de mes o año|A100.xml|Actualizado OK|Clientes", "Cambiar de mes o año|P1.xml|Actualizado OK|Proveedores" }, Bitacora("dbgBitacoraSAT"));
                Assert.Empty(Bitacora("dbgBitacora"));
            }
        }

        [Fact]
        public void CambiarAnioMes_Guardata_SinMesSinAñoOAnteriorA2011LoAvisaYConDatosValidosRegistraEnLaBitacora()
        {
            var l_Avisos = new List<string>();
            AlMostrar(p_Forma =>
            {
                var l_Forma = (xANC150010)p_Forma;
                // Three invalid inputs in turn: no month, no year, and a year below 2011; messages
                // are cleared before each click, so each warning is collected separately.
                foreach (var (l_Mes, l_Anio) in new (object, object)[] { (null, 2020), ("Abril", null), ("Abril", 2010) })
                {
                    Pantalla.Campo<ComboBoxEdit>(l_Forma, "MonthComboBoxEdit").EditValue = l_Mes;
                    Pantalla.Campo<SpinEdit>(l_Forma, "AnioSpinEdit").EditValue = l_Anio;
                    Pantalla.Mensajes.Clear();
                    Pantalla.Campo<SimpleButton>(l_Forma, "AceptSimpleButton").PerformClick();
                    l_Avisos.AddRange(Pantalla.Mensajes);
                }
                // Counting Abril rows while the dialog is still open shows '0', proof that the
                // rejected attempts saved nothing.
                l_Avisos.Add(Escalar("SELECT COUNT(*) FROM dbgMaestra WHERE Mes = 'Abril'").ToString());
                // The month stays Abril from the last attempt, and 2011 is the lowest year
                // accepted.
                Pantalla.Campo<SpinEdit>(l_Forma, "AnioSpinEdit").EditValue = 2011;
                Pantalla.Campo<SimpleButton>(l_Forma, "AceptSimpleButton").PerformClick();
            });
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.Guardata))
            {
                l_Busqueda.Buscar("UUID", Guardata2);
                l_Busqueda.Marcar(Guardata2);
                OprimirYEsperar(l_Busqueda, "CambiarañoBarButtonItem");

                Assert.Equal(new[] { "Debe establecer un mes.", "Debe establecer un año", "Debeestablecer un año igual o superior al 2011", "0" }, l_Avisos);
                Assert.Equal((2011, "Abril"), (Convert.ToInt32(Campo("dbgMaestra", Guardata2, "Anio")), Campo("dbgMaestra", Guardata2, "Mes")));
                // Guardata changes are logged in dbgBitacora, with the Proveedores origin of
                // G501.xml.
                Assert.Equal(new[] { "Cambiar de mes o año|G501.xml|Actualizado OK|Proveedores" }, Bitacora("dbgBitacora"));
            }
        }

        [Fact]
        public void Agrupacion_AsignaLaAgrupacionElegidaALosSeleccionados()
        {
            // The id is read beforehand so it can be compared with the AgrupacionId that gets
            // saved.
            int l_Extranjeros = Convert.ToInt32(Escalar("SELECT ID FROM dbgAgrupacionesSAT WHERE Nombre = 'Extranjeros'"));
            object[] l_Agrupaciones = null;
            AlMostrar(p_Forma =>
            {
                var l_Combo = Pantalla.Campo<ComboBox>(p_Forma, "AgrupacionComboBox");
                // The combo items are captured to check that they hold Extranjeros and then
                // Nacionales.
                l_Agrupaciones = l_Combo.Items.Cast<object>().ToArray();
                l_Combo.SelectedItem = "Extranjeros";
                Pantalla.Campo<SimpleButton>(p_Forma, "AceptarSimpleButton").PerformClick();
            });
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.AuditaNET))
            {
                l_Busqueda.Buscar("UUID", Uuid1, Uuid3);
                l_Busqueda.Marcar(Uuid1);
                l_Busqueda.Oprimir("AgrupacionBarButtonItem");

                Assert.Equal(new object[] { "Extranjeros", "Nacionales" }, l_Agrupaciones);
                Assert.Equal(l_Extranjeros, Convert.ToInt32(Campo("dbgMaestraSAT", Uuid1, "AgrupacionId")));
                // The unmarked Uuid3 gets no grouping; ISNULL turns a NULL into 0 for the
                // comparison.
                Assert.Equal(0, Convert.ToInt32(Campo("dbgMaestraSAT", Uuid3, "ISNULL(AgrupacionId, 0)")));
                Assert.Empty(Pantalla.Mensajes);
            }
        }

        [Fact]
        public void VerGrupos_ListaLosGruposDelSateliteYLosDocumentosDelElegido()
        {
            // One group goes into the Guardata table and one into the SAT table; only the SAT
            // group should be listed for AuditaNET.
            Ejecutar("INSERT INTO dbgGruposNombres (Nombre, Fecha, Usuario) VALUES ('De Guardata', @Fecha, 'ana')", "@Fecha", new DateTime(2024, 5, 1));
            Ejecutar("INSERT INTO dbgGruposNombresSAT (Nombre, Fecha, Usuario) VALUES ('Revision', @Fecha, 'ana')", "@Fecha", new DateTime(2024, 5, 2));
            // IdGrupo 1 is the id of the Revision group in the fresh table, and only the Clientes
            // documents are linked to it.
            Ejecutar("INSERT INTO dbgGruposComprobantesSAT (IdGrupo, IdMaestra) SELECT 1, ID FROM dbgMaestraSAT WHERE Origen = 'Clientes'");
            string[] l_Grupos = null, l_Documentos = null;
            AlMostrar(p_Forma =>
            {
                var l_Forma = (xANC290010)p_Forma;
                l_Grupos = Pantalla.Campo<ListBox>(l_Forma, "GruposListBox").Items.Cast<string>().ToArray();
                // Selecting the first group loads its documents into the grid's DataTable.
                Pantalla.Campo<ListBox>(l_Forma, "GruposListBox").SelectedIndex = 0;
                l_Documentos = ((DataTable)Pantalla.Campo<GridControl>(l_Forma, "DocumentosGridControl").DataSource).Rows.Cast<DataRow>().Select(r => r["UUID"] + "|" + r["Folio"]).ToArray();
            });
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.AuditaNET))
            {
                l_Busqueda.Oprimir("VerGruposBarButtonItem");

                // An item shows the name, two spaces, and then the date and user in parentheses;
                // the May 2 date appears as 02/05/2024, day first.
                Assert.Equal(new[] { "Revision  (02/05/2024, ana)" }, l_Grupos);
                Assert.Equal(new[] { Uuid1 + "|100", Uuid2 + "|101" }, l_Documentos);
                Assert.Empty(Pantalla.Mensajes);
            }
        }

        [Fact]
        public void CrearGrupo_DaDeAltaElGrupoConNombreConLosSeleccionados()
        {
            AlMostrar(p_Forma =>
            {
                var l_Forma = (xANC300010)p_Forma;
                Pantalla.Campo<TextBox>(l_Forma, "NombreTextBox").Text = "Para revisar";
                Pantalla.Campo<SimpleButton>(l_Forma, "AceptarSimpleButton").PerformClick();
            });
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.Guardata))
            {
                l_Busqueda.Buscar("UUID", Guardata1, Guardata2);
                // Guardata1 and Guardata2 are all the rows in dbgMaestra, so the group's members
                // should equal every master ID.
                l_Busqueda.Marcar(Guardata1, Guardata2);
                l_Busqueda.Oprimir("CrearGrupoBarButtonItem");

                var l_Grupo = Tabla("SELECT ID, Nombre, Usuario FROM dbgGruposNombres").Rows.Cast<DataRow>().Single();
                // Usuario holds the session user's initials.
                Assert.Equal(("Para revisar", LORVAVEX.PROCNASA.GLOBAL.gUsuario.Iniciales), (l_Grupo["Nombre"], l_Grupo["Usuario"]));
                Assert.Equal(Tabla("SELECT ID FROM dbgMaestra ORDER BY ID").Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])),
                    Tabla("SELECT IdMaestra FROM dbgGruposComprobantes WHERE IdGrupo = @Grupo ORDER BY IdMaestra", "@Grupo", l_Grupo["ID"]).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])));
                Assert.Empty(Pantalla.Mensajes);
            }
        }

        [Fact]
        public void CrearGrupo_SinSeleccionOSinNombre_LoAvisaYNoCreaNada()
        {
            // Accept is pressed with the name box left empty.
            AlMostrar(p_Forma => Pantalla.Campo<SimpleButton>(p_Forma, "AceptarSimpleButton").PerformClick());
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.Guardata))
            {
                l_Busqueda.Buscar("UUID", Guardata1);
                // The first press has nothing marked and only warns, with no dialog; the second
                // press has a row marked and opens the dialog, where the empty name is rejected.
                l_Busqueda.Oprimir("CrearGrupoBarButtonItem");
                l_Busqueda.Marcar(Guardata1);
                l_Busqueda.Oprimir("CrearGrupoBarButtonItem");

                Assert.Equal(new[] { "Debe seleccionar al menos un Comprobante para hacer el Grupo.", "Debe capturar el nombre del grupo." }, Pantalla.Mensajes);
                Assert.Equal(0, Convert.ToInt32(Escalar("SELECT COUNT(*) FROM dbgGruposNombres")));
            }
        }
    }
}
