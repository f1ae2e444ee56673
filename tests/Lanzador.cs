using System;
using System.Collections.Generic;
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
    /// mensajes del programa se contestan con Sí/Aceptar y su texto sale en la salida estandar; los
    /// botones de la variable OPRIMIR (separados por comas) se oprimen en orden en la forma del programa.
    /// </summary>
    public static class Lanzador
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var l_Botones = new Queue<string>((Environment.GetEnvironmentVariable("OPRIMIR") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            var l_Contestador = new Timer { Interval = 100 };
            l_Contestador.Tick += (s, e) =>
            {
                var l_Mensajes = Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList();
                foreach (Form l_Forma in l_Mensajes)
                {
                    Console.WriteLine("MENSAJE: " + l_Forma.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(l_Forma));
                    l_Forma.DialogResult = DialogResult.Yes;
                }
                Form l_Programa = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.GetType().Namespace.StartsWith("AuditaNETCalmera"));
                if (l_Mensajes.Count == 0 && l_Programa != null && l_Botones.Count > 0)
                {
                    var l_Boton = Pantalla.Campo<IButtonControl>(l_Programa, l_Botones.Dequeue());
                    l_Programa.BeginInvoke((Action)l_Boton.PerformClick);
                }
            };
            l_Contestador.Start();
            typeof(Classes.CLS_MenuOptions).Assembly.EntryPoint.Invoke(null, new object[] { args });
            // Lo que el programa deja al finalizador se finaliza ya, como al salir, y no segun el momento.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            return 0;
        }

        /// <summary>Corre el programa con esos argumentos; regresa su codigo de salida y lo que escribio.</summary>
        public static (int Codigo, string Salida) Correr(params string[] p_Argumentos)
        {
            return Correr(new string[0], p_Argumentos);
        }

        /// <summary>Corre el programa oprimiendo esos botones de su forma; regresa su codigo de salida y lo que escribio.</summary>
        public static (int Codigo, string Salida) Correr(string[] p_Botones, params string[] p_Argumentos)
        {
            var l_Inicio = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AuditaNETCalmera.Tests.exe") + "\" " + string.Join(" ", p_Argumentos.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            };
            l_Inicio.EnvironmentVariables["OPRIMIR"] = string.Join(",", p_Botones);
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
