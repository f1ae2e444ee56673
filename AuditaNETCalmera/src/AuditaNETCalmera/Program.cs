using System;
using System.Linq;
using System.Windows.Forms;
using AuditaNETCalmera.Classes;

namespace AuditaNETCalmera
{
    static class Program
    {
        /// <summary>
        /// Punto de entrada: el primer argumento es la opcion del menu y los demas sus parametros.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var l_MenuOptions = new CLS_MenuOptions(args[0]) { ParameterList = args.Skip(1).ToList() };
            l_MenuOptions.PerformOption();
        }
    }
}
