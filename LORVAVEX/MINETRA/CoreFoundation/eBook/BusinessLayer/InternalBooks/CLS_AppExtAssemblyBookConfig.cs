/*
 * Lists the extension assembly names stored in dbAPPEXT_ASSEMBLY, sorted by name, through
 * SqlHelper.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks
{
    /// <summary>
    /// Anexos (ensamblados) instalados en el proyecto (dbAPPEXT_ASSEMBLY).
    /// </summary>
    public static class CLS_AppExtAssemblyBookConfig
    {
        public static List<string> GetInstalledAssemblies(string p_ConnectionString)
        {
            // The first column of each row becomes one entry, and an empty table yields an empty
            // list.
            return SqlHelper.ExecuteDatatable("SELECT NOMBRE FROM dbAPPEXT_ASSEMBLY ORDER BY NOMBRE", p_ConnectionString).Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
        }
    }
}
