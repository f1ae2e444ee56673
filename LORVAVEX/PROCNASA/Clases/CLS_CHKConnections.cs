using System.Data.SqlClient;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.PROCNASA.Clases
{
    /// <summary>
    /// Conexion y transaccion compartidas de la verificacion de estructuras: mientras estan en
    /// SqlHelper.CHKConnections, todo lo que ejecuta SqlHelper entra en la misma transaccion.
    /// </summary>
    public class CLS_CHKConnections
    {
        public SqlConnection ConnectionEbook { get; set; }
        public SqlTransaction TransactionEbook { get; set; }

        /// <summary>
        /// Abre la conexion del libro (eBook) del proyecto e inicia su transaccion.
        /// </summary>
        public void StartConnectionsAndTransactions()
        {
            ConnectionEbook = new SqlConnection(CONFIG.SystemConnectionString);
            ConnectionEbook.Open();
            TransactionEbook = ConnectionEbook.BeginTransaction();
        }

        public void CloseWithCommit()
        {
            TransactionEbook.Commit();
            Close();
        }

        public void CloseWithRollBack()
        {
            if (TransactionEbook != null && TransactionEbook.Connection != null)
                TransactionEbook.Rollback();
            Close();
        }

        /// <summary>
        /// Cierra la conexion y la retira de SqlHelper, que vuelve a abrir una conexion por llamada.
        /// </summary>
        private void Close()
        {
            ConnectionEbook.Close();
            if (SqlHelper.CHKConnections == this)
                SqlHelper.CHKConnections = null;
        }
    }
}
