/*
 * Tests the program's startup by running menu options either in this process through
 * CLS_MenuOptions or as a separate process through Lanzador.Correr, which returns an exit code and
 * the captured output. The tests cover choosing a project from the ProjectId parameter, the ANAE
 * table verification with its confirmation question, closing the ANRG form, and the unattended
 * CHKAUTO run, which reports progress over a named pipe. Libros counts the two book rows in
 * DBCONF_BLOQ, which shows whether a verification committed: 2 after a success and 0 after a
 * refusal or a rolled-back failure.
 */
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using AuditaNETCalmera.Classes;
using LORVAVEX.PROCNASA.GLOBAL;
using Xunit;

namespace AuditaNETCalmera.Tests
{
    /// <summary>El arranque del programa: el proyecto, la verificacion de tablas (ANAE) y la desatendida (CHKAUTO).</summary>
    public class ProgramaTests : BaseDatos
    {
        public ProgramaTests()
        {
            // xUnit builds a new instance for each test, so the projects are written against the
            // test connection before every test.
            Lanzador.EscribirProyectos(Conexion);
        }

        private static void Opcion(string p_Opcion, params string[] p_Parametros)
        {
            // The option code and the parameters become the CLS_MenuOptions parameter list; the
            // tests read Pantalla.Mensajes and Pantalla.Respuestas around this call.
            Pantalla.Correr(() => new CLS_MenuOptions(p_Opcion) { ParameterList = p_Parametros.ToList() }.PerformOption());
        }

        private int Libros() => Convert.ToInt32(Escalar("SELECT COUNT(*) FROM DBCONF_BLOQ WHERE NOM_BLOQ IN ('CalendarizacionEmpCalmera', 'BitacoraCalendarioCalmera')"));

        [Fact]
        public void Proyecto_SusCadenasDeConexionVienenDeProjectsSys()
        {
            // Clearing the value first means the asserts below can only pass if running the option
            // set it again.
            CONFIG.SystemConnectionString = null;

            Opcion("XXXX", "[ProjectId=1]");

            var l_Base = new System.Data.SqlClient.SqlConnectionStringBuilder(Conexion);
            // The server and catalog come from the test connection, with fixed credentials, so a
            // test database on server S with catalog C gives "server=S;uid=sa;pwd=x;database=C".
            string l_Esperada = string.Format("server={0};uid=sa;pwd=x;database={1}", l_Base.DataSource, l_Base.InitialCatalog);
            Assert.Equal(l_Esperada, CONFIG.SystemConnectionString);
            Assert.Equal(l_Esperada, CONFIG.CONN_STRING_BOOK);
            Assert.Equal(l_Esperada, CONFIG.CONN_STRING_SIST);
            Assert.Equal(("7", "1", "AuditaNET"), (CONFIG.LicenseCode, CONFIG.ProjectCode, CONFIG.CLAVE_SISTEMA));
        }

        [Fact]
        public void Proyecto_DesconocidoOSinServidor_AvisaYTermina()
        {
            // Project 99 is not in Projects.sys; the run shows the message and still exits with
            // code 0.
            var l_Desconocido = Lanzador.Correr("ANAE", "[ProjectId=99]", "0");
            Assert.Equal(0, l_Desconocido.Codigo);
            Assert.Contains("MENSAJE: No fue posible encontrar al proyecto [99] especificado en el Projects.sys", l_Desconocido.Salida);

            var l_SinServidor = Lanzador.Correr("ANAE", "[ProjectId=2]", "0");
            Assert.Equal(0, l_SinServidor.Codigo);
            Assert.Contains("MENSAJE: No fue posible contectarse al proyecto especificado: 2", l_SinServidor.Salida);
        }

        [Fact]
        public void ANAE_PreguntaVerificaLasTablasYAvisa()
        {
            // With no answer queued, the run asks for confirmation, verifies, and ends with the
            // success message, which leaves both books registered.
            Opcion("ANAE", "[ProjectId=1]", "1");

            Assert.Equal(2, Libros());
            Assert.Equal(new[] { "¿Confirma que desea ejecutar el proceso de verificación de tabla?", "Proceso de verificación de tablas terminado correctamente." }, Pantalla.Mensajes);
        }

        [Fact]
        public void ANAE_ContestarNoNoVerifica_YUnaFallaSeAvisaODeshace()
        {
            // Queuing No refuses the confirmation, so nothing is verified and the book count stays
            // 0.
            Pantalla.Respuestas.Enqueue(System.Windows.Forms.DialogResult.No);
            Opcion("ANAE", "[ProjectId=1]", "1");
            Assert.Equal(0, Libros());

            // Dropping the reports table makes the verification fail partway, and the last message
            // carries the names of the nested failing steps.
            Ejecutar("DROP TABLE dbCONF_REPORTES");
            // Clearing the messages makes Last and Empty look only at this run.
            Pantalla.Mensajes.Clear();
            Opcion("ANAE", "[ProjectId=1]", "1");
            Assert.StartsWith("PerformBookVerification: ExecuteAssemblyBookStructure:", Pantalla.Mensajes.Last());

            Pantalla.Mensajes.Clear();
            // With "0" as the last parameter, no message is shown and no books are registered.
            Opcion("ANAE", "[ProjectId=1]", "0");
            Assert.Empty(Pantalla.Mensajes);
            Assert.Equal(0, Libros());
        }

        [Fact]
        public void ANRG_CerrarLaFormaDespuesDeUnMensajeTerminaSinFalla()
        {
            // Verificar runs first so the tables the ANRG form needs already exist.
            Verificar();

            var l_Programa = Lanzador.Correr(new[] { "GenerarSimpleButton", "EditarSimpleButton", "EliminarSimpleButton", "CerrarSimpleButton" }, "ANRG", "[ProjectId=1]");

            Assert.Contains("MENSAJE: Debe seleccionar una frecuencia.", l_Programa.Salida);
            Assert.Equal(0, l_Programa.Codigo);
        }

        /// <summary>Escucha el pipe "ConnectionServer" mientras corre CHKAUTO; regresa lo que recibio.</summary>
        private static (int Codigo, string Recibido) ChkAuto()
        {
            // The server pipe is created before the program starts, so CHKAUTO can connect to it.
            using (var l_Servidor = new NamedPipeServerStream("ConnectionServer"))
            {
                // Reading runs on a separate task because WaitForConnection blocks until the
                // launched program connects.
                var l_Lectura = Task.Run(() =>
                {
                    l_Servidor.WaitForConnection();
                    var l_Texto = new StringBuilder();
                    var l_Buffer = new byte[4096];
                    int l_Leidos;
                    // Read returns 0 once the client closes its end, so the text collects
                    // everything the program sent.
                    while ((l_Leidos = l_Servidor.Read(l_Buffer, 0, l_Buffer.Length)) > 0)
                        l_Texto.Append(Encoding.ASCII.GetString(l_Buffer, 0, l_Leidos));
                    return l_Texto.ToString();
                });
                var l_Programa = Lanzador.Correr("CHKAUTO", "[ProjectId=1]");
                // Result waits for the reader to finish, so the pipe is disposed only after both
                // the program and the reading are done.
                return (l_Programa.Codigo, l_Lectura.Result);
            }
        }

        [Fact]
        public void CHKAUTO_AvisaSuAvancePorElPipeYTerminaEn99()
        {
            var l_Resultado = ChkAuto();

            Assert.Equal(0, l_Resultado.Codigo);
            // Each piece read is appended with no separator, so the three progress marks arrive
            // joined into one string.
            Assert.Equal("[PROGRESS]33[PROGRESS]66[PROGRESS]99", l_Resultado.Recibido);
            Assert.Equal(2, Libros());
        }

        [Fact]
        public void CHKAUTO_UnaFallaSeAvisaPorElPipeConCodigoCero()
        {
            Ejecutar("DROP TABLE dbCONF_REPORTES");

            var l_Resultado = ChkAuto();

            Assert.Equal(0, l_Resultado.Codigo);
            // The failure is reported after the 66 mark in place of the 99 mark, the exit code is
            // still 0, and no books remain.
            Assert.StartsWith("[PROGRESS]33[PROGRESS]66[ERROR]:ExecuteAssemblyBookStructure:", l_Resultado.Recibido);
            Assert.Equal(0, Libros());
        }
    }
}
