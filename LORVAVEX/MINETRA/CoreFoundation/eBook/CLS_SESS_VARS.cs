using System.Collections;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook
{
    /// <summary>
    /// Variables de una sesion (dbSESS_VARS): el programa que llama lee lo que se deja aqui.
    /// </summary>
    public class CLS_SESS_VARS
    {
        private readonly string m_SessionId;

        public CLS_SESS_VARS(string p_SessionId)
        {
            m_SessionId = p_SessionId;
        }

        public string ConnectionString { get; set; }

        /// <summary>Guarda (o reemplaza) la variable de la sesion.</summary>
        public void putVar(string p_Name, string p_Value)
        {
            var l_Parameters = new Hashtable { { "@Sesion", m_SessionId }, { "@Nombre", p_Name }, { "@Valor", p_Value } };
            SqlHelper.ExecuteNonQuery("DELETE FROM dbSESS_VARS WHERE SESION = @Sesion AND NOMBRE = @Nombre; INSERT INTO dbSESS_VARS (SESION, NOMBRE, VALOR) VALUES (@Sesion, @Nombre, @Valor)", ConnectionString, l_Parameters);
        }
    }
}
