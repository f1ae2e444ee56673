using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGrid;

namespace LORVAVEX.MINETRA.WinForms.Common.Classes
{
    /// <summary>
    /// Exporta a Excel lo que muestra un grid y abre el archivo.
    /// </summary>
    public static class CLS_Excel
    {
        /// <summary>Escribe el .xlsx en Temp y lo abre; si no se puede abrir, lo avisa con la ruta del archivo.</summary>
        public static string ExportAndOpenExcelFile(GridControl p_Grid)
        {
            string l_Folder = Path.Combine(Application.StartupPath, "Temp");
            Directory.CreateDirectory(l_Folder);
            string l_File = Path.Combine(l_Folder, string.Format("{0}_{1:yyyyMMddHHmmss}.xlsx", p_Grid.FindForm()?.Name ?? "Grid", DateTime.Now));
            p_Grid.ExportToXlsx(l_File);
            try
            {
                Process.Start(l_File);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("El archivo se guardó en {0}, pero no fue posible abrirlo: {1}", l_File, ex.Message), "Exportar a Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return l_File;
        }
    }
}
