using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace LORVAVEX.MINETRA.WinForms.Common.Classes
{
    /// <summary>
    /// Diseños guardados de los grids: un archivo "v{nombre}.xml" por forma y llave (satelite y origen)
    /// en la carpeta Temp del programa.
    /// </summary>
    public class CLS_xtraGridControl
    {
        public static string GetLayoutName(string p_FormName, string p_Key)
        {
            return string.Format("{0}_{1}", p_FormName, p_Key).ToLower();
        }

        private static string GetLayoutPath(string p_LayoutName)
        {
            string l_Folder = Path.Combine(Application.StartupPath, "Temp");
            Directory.CreateDirectory(l_Folder);
            return Path.Combine(l_Folder, string.Format("v{0}.xml", p_LayoutName));
        }

        public void SaveDevexpressLayout(string p_LayoutName, GridView p_View)
        {
            p_View.SaveLayoutToXml(GetLayoutPath(p_LayoutName));
        }

        /// <summary>Guarda el diseño solo cuando se sabe de que satelite es.</summary>
        public void SaveDevexpressLayout(string p_LayoutName, string p_Satellite, GridView p_View)
        {
            if (!string.IsNullOrEmpty(p_Satellite))
                SaveDevexpressLayout(p_LayoutName, p_View);
        }

        public void RestoreDevexpressLayout(string p_LayoutName, GridView p_View)
        {
            string l_Path = GetLayoutPath(p_LayoutName);
            if (File.Exists(l_Path))
                p_View.RestoreLayoutFromXml(l_Path);
        }
    }
}
