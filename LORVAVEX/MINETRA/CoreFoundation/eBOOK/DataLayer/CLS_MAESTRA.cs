using System;
using System.Collections;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer
{
    /// <summary>
    /// Catalogo de libros (DBCONF_BLOQ): nombre del libro, tablas de encabezado y detalle, clave
    /// del libro y folio actual.
    /// </summary>
    public class CLS_MAESTRA
    {
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

        /// <summary>Tabla de encabezado del libro; vacio cuando el libro no esta registrado.</summary>
        public string GetHeaderTableName(string p_BookName)
        {
            return Convert.ToString(GetValue("SELECT TAB_ENC FROM DBCONF_BLOQ WHERE NOM_BLOQ = @Valor", p_BookName));
        }

        /// <summary>Tabla de detalle del libro; vacio cuando el libro no esta registrado.</summary>
        public string GetDetailTableName(string p_BookName)
        {
            return Convert.ToString(GetValue("SELECT TAB_DET FROM DBCONF_BLOQ WHERE NOM_BLOQ = @Valor", p_BookName));
        }

        /// <summary>Clave del libro cuya tabla de encabezado es la indicada; 0 cuando no hay.</summary>
        public int GetBookIdbyTableName(string p_TableName)
        {
            return Convert.ToInt32(GetValue("SELECT CVE_BLOQ FROM DBCONF_BLOQ WHERE TAB_ENC = @Valor", p_TableName) ?? 0);
        }

        private object GetValue(string p_Sql, string p_Value)
        {
            var l_Result = SqlHelper.ExecuteScalar(p_Sql, ConnectionString, new Hashtable { { "@Valor", p_Value } });
            return l_Result == DBNull.Value ? null : l_Result;
        }
    }
}
