using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace AuditaNETCalmera.Tests
{
    /// <summary>
    /// Arranca el programa en su propio proceso, como lo hace el lanzador de la plataforma (las
    /// opciones que terminan con Environment.Exit no pueden correr dentro de las pruebas). Los
    /// mensajes del programa se contestan con Sí/Aceptar y su texto sale en la salida estandar.
    /// </summary>
    public static class Lanzador
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var l_Contestador = new Timer { Interval = 100 };
            l_Contestador.Tick += (s, e) =>
            {
                foreach (Form l_Forma in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    Console.WriteLine("MENSAJE: " + l_Forma.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(l_Forma));
                    l_Forma.DialogResult = DialogResult.Yes;
                }
            };
            l_Contestador.Start();
            typeof(Classes.CLS_MenuOptions).Assembly.EntryPoint.Invoke(null, new object[] { args });
            return 0;
        }

        /// <summary>Corre el programa con esos argumentos; regresa su codigo de salida y lo que escribio.</summary>
        public static (int Codigo, string Salida) Correr(params string[] p_Argumentos)
        {
            var l_Inicio = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AuditaNETCalmera.Tests.exe") + "\" " + string.Join(" ", p_Argumentos.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            };
            using (var l_Proceso = Process.Start(l_Inicio))
            {
                string l_Salida = l_Proceso.StandardOutput.ReadToEnd();
                if (!l_Proceso.WaitForExit(120000)) l_Proceso.Kill();
                return (l_Proceso.ExitCode, l_Salida);
            }
        }

        /// <summary>Projects.sys junto al programa (y a las pruebas): el proyecto 1 es la base de la prueba, el 2 un servidor que no contesta.</summary>
        public static void EscribirProyectos(string p_Conexion)
        {
            var l_Partes = new System.Data.SqlClient.SqlConnectionStringBuilder(p_Conexion);
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projects.sys"), string.Format(
                "[Proyecto]\nId=1\nConfigurationName=Pruebas\nPasswordServer={0}\nPasswordUser=sa\nPasswordPassword=x\nEbookDatabase={1}\nPasswordDatabase={1}\nEstuderDatabase={1}\nIdSerial=7\n" +
                "[Proyecto]\nId=2\nConfigurationName=Sin servidor\nPasswordServer=127.0.0.1,1\nPasswordUser=sa\nPasswordPassword=x\nEbookDatabase=Nada\nPasswordDatabase=Nada\nEstuderDatabase=Nada\n",
                l_Partes.DataSource, l_Partes.InitialCatalog));
        }
    }
}
