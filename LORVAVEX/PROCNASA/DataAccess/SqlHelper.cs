/*
 * Runs SQL text and stored procedures against SQL Server and returns a row count, a single value
 * or a filled DataTable. Every public call goes through Execute, which either opens a fresh
 * connection from the given string or runs on the connection in CHKConnections. In the second case
 * the command runs inside that connection's transaction. CHKConnections is static state shared by
 * all callers. While it is set, every call joins that one transaction until CLS_CHKConnections
 * closes and clears it. Parameters arrive as a Hashtable of names and values.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.PROCNASA.Clases;

namespace LORVAVEX.PROCNASA.DataAccess
{
    /// <summary>
    /// Acceso a datos de la plataforma. Cada llamada abre su conexion con la cadena recibida, salvo
    /// cuando CHKConnections esta asignado: entonces corre en su conexion y su transaccion.
    /// </summary>
    public static class SqlHelper
    {
        /// <summary>
        /// Callers set this to route all commands through one shared connection and transaction.
        /// Null means a new connection for each call.
        /// </summary>
        public static CLS_CHKConnections CHKConnections { get; set; }

        public static int ExecuteNonQuery(string p_Sql, string p_ConnectionString)
        {
            return Execute(p_Sql, p_ConnectionString, null, l_Command => l_Command.ExecuteNonQuery());
        }

        public static int ExecuteNonQuery(string p_Sql, string p_ConnectionString, int p_TimeOut)
        {
            return Execute(p_Sql, p_ConnectionString, p_TimeOut, l_Command => l_Command.ExecuteNonQuery());
        }

        public static object ExecuteScalar(string p_Sql, string p_ConnectionString)
        {
            return Execute(p_Sql, p_ConnectionString, null, l_Command => l_Command.ExecuteScalar());
        }

        public static DataTable ExecuteDatatable(string p_Sql, string p_ConnectionString)
        {
            return Execute(p_Sql, p_ConnectionString, null, Fill);
        }

        /// <summary>
        /// Variantes con parametros: cada entrada de la tabla es un parametro (@Nombre, valor).
        /// </summary>
        public static int ExecuteNonQuery(string p_Sql, string p_ConnectionString, Hashtable p_Parameters)
        {
            return Execute(p_Sql, p_ConnectionString, null, l_Command => AddParameters(l_Command, p_Parameters).ExecuteNonQuery());
        }

        public static object ExecuteScalar(string p_Sql, string p_ConnectionString, Hashtable p_Parameters)
        {
            return Execute(p_Sql, p_ConnectionString, null, l_Command => AddParameters(l_Command, p_Parameters).ExecuteScalar());
        }

        public static DataTable ExecuteDatatable(string p_Sql, string p_ConnectionString, Hashtable p_Parameters)
        {
            return Execute(p_Sql, p_ConnectionString, null, l_Command => Fill(AddParameters(l_Command, p_Parameters)));
        }

        /// <summary>
        /// Ejecuta un procedimiento almacenado; cada entrada de la tabla es un parametro y un
        /// DataTable se envia como parametro de tipo tabla.
        /// </summary>
        public static DataTable GetTableFromStoredProcedure(string p_StoredName, Hashtable p_Parameters, string p_ConnectionString, int p_TimeOut)
        {
            return Execute(p_StoredName, p_ConnectionString, p_TimeOut, l_Command =>
            {
                l_Command.CommandType = CommandType.StoredProcedure;
                return Fill(AddParameters(l_Command, p_Parameters));
            });
        }

        private static SqlCommand AddParameters(SqlCommand p_Command, Hashtable p_Parameters)
        {
            foreach (DictionaryEntry l_Entry in p_Parameters)
            {
                // Keys must carry the same @ names the SQL uses, because parameters are matched by
                // name, not by order. A null value is sent as DBNull.Value so the database
                // receives NULL.
                var l_Parameter = p_Command.Parameters.AddWithValue(l_Entry.Key.ToString(), l_Entry.Value ?? DBNull.Value);
                // A DataTable value is sent as a table-valued parameter.
                if (l_Entry.Value is DataTable)
                    l_Parameter.SqlDbType = SqlDbType.Structured;
            }
            return p_Command;
        }

        /// <summary>
        /// Opens and then disposes a connection. Any exception, such as a bad string or an
        /// unreachable server, returns false instead of propagating.
        /// </summary>
        public static bool VerifyDatabaseConnection(string p_ConnectionString)
        {
            try
            {
                using (var l_Connection = new SqlConnection(p_ConnectionString))
                {
                    l_Connection.Open();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static DataTable Fill(SqlCommand p_Command)
        {
            var l_Table = new DataTable();
            using (var l_Adapter = new SqlDataAdapter(p_Command))
                l_Adapter.Fill(l_Table);
            return l_Table;
        }

        private static T Execute<T>(string p_Sql, string p_ConnectionString, int? p_TimeOut, Func<SqlCommand, T> p_Action)
        {
            // On the shared path the command is disposed, but the connection stays open for later
            // calls. The connection string argument is ignored here.
            if (CHKConnections != null && CHKConnections.ConnectionEbook != null)
            {
                using (var l_Command = new SqlCommand(p_Sql, CHKConnections.ConnectionEbook, CHKConnections.TransactionEbook))
                {
                    if (p_TimeOut.HasValue) l_Command.CommandTimeout = p_TimeOut.Value;
                    return p_Action(l_Command);
                }
            }
            // Without a shared connection, the timeout is set before the connection opens. The
            // using block closes the connection even when p_Action throws.
            using (var l_Connection = new SqlConnection(p_ConnectionString))
            using (var l_Command = new SqlCommand(p_Sql, l_Connection))
            {
                if (p_TimeOut.HasValue) l_Command.CommandTimeout = p_TimeOut.Value;
                l_Connection.Open();
                return p_Action(l_Command);
            }
        }
    }
}
