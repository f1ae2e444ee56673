using System;
using System.Collections;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer
{
    /// <summary>
    /// Libros registrados en el catalogo DBCONF_BLOQ.
    /// </summary>
    public class CLS_Book
    {
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

        /// <summary>Clave (CVE_BLOQ) del libro; 0 cuando no esta registrado.</summary>
        public int GetBookId(string p_BookName)
        {
            var l_Result = SqlHelper.ExecuteScalar("SELECT CVE_BLOQ FROM DBCONF_BLOQ WHERE NOM_BLOQ = @Nombre", ConnectionString, new Hashtable { { "@Nombre", p_BookName } });
            return l_Result == null || l_Result == DBNull.Value ? 0 : Convert.ToInt32(l_Result);
        }
    }
}
