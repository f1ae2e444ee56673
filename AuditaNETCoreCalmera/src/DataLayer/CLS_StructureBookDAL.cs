/*
 * Helpers over eBook tables: reading a table's empty column layout, bulk-copying a DataTable into
 * a table, advancing a book's FOL_ACT counter in DBCONF_BLOQ, and truncating a book's header and
 * detail tables. Table names and book ids come from CLS_MAESTRA using the system connection
 * string. A DataTable from GetStructure has the table's columns in order, matching the ordinal
 * column mapping that BulkIns uses by default. Every method rethrows failures as a new Exception
 * carrying the original message.
 */
using System;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;
using System.Data.SqlClient;

namespace DataLayer
{
    class CLS_StructureBookDAL
    {
        /// <summary>
        /// Type 1 selects the header table and 2 the detail table; any other value leaves the name
        /// empty and returns null.
        /// </summary>
        public DataTable GetStructure(string BookName, int Type)
        {
            try {
                CLS_MAESTRA MaestraDal = new CLS_MAESTRA();
                MaestraDal.ConnectionString = CONFIG.SystemConnectionString;

                string TableName = string.Empty;
                switch (Type)
                {
                    case 1:
                        TableName = MaestraDal.GetHeaderTableName(BookName);
                        break;
                    case 2:
                        TableName = MaestraDal.GetDetailTableName(BookName);
                        break;
                }

                if (!String.IsNullOrWhiteSpace(TableName))
                {
                    // WHERE 1=0 returns no rows, so the result carries only the column schema.
                    string query = String.Format("SELECT * FROM {0} WHERE 1=0", TableName);
                    return SqlHelper.ExecuteDatatable(query, CONFIG.SystemConnectionString);
                }

                return null;
            } catch (Exception ex) {
                throw new Exception(string.Format("{0}", ex.Message));
            }
        }

        // Function to add the rows of a DataTable to a table
        public void BulkIns(string tableName, DataTable dt)
        {
            try {
                // When a shared eBook connection exists, the copy runs on it inside its
                // transaction and commits or rolls back with that work; otherwise it opens its own
                // connection from the system connection string.
                if (SqlHelper.CHKConnections != null && SqlHelper.CHKConnections.ConnectionEbook != null)
                {
                    using (SqlBulkCopy bulkCopy = new SqlBulkCopy(SqlHelper.CHKConnections.ConnectionEbook, SqlBulkCopyOptions.Default, SqlHelper.CHKConnections.TransactionEbook))
                    {
                        bulkCopy.DestinationTableName = tableName;
                        // A batch size equal to the row count sends all rows in one batch; the
                        // timeout is 9999 seconds.
                        bulkCopy.BatchSize = dt.Rows.Count;
                        bulkCopy.BulkCopyTimeout = 9999;
                        bulkCopy.WriteToServer(dt);
                        bulkCopy.Close();
                    }
                }
                else {
                    using (SqlBulkCopy bulkCopy = new SqlBulkCopy(CONFIG.SystemConnectionString))
                    {
                        bulkCopy.DestinationTableName = tableName;
                        bulkCopy.BatchSize = dt.Rows.Count;
                        bulkCopy.BulkCopyTimeout = 9999;
                        bulkCopy.WriteToServer(dt);
                        bulkCopy.Close();
                    }
                }
            } catch (Exception ex) {
                throw new Exception(string.Format("{0}", ex.Message));
            }
        }

        /// <summary>
        /// Actualiza FOL_ACT en la tabla DBCONF_BLOQ según parámetro IdLibro
        /// </summary>
        /// <param name="NumReg"></param>
        public void UpdateFolAct(int IdBook, int NumReg)
        {
            try {
                // Adds NumReg to the current counter, e.g. FOL_ACT 100 with NumReg 25 becomes 125.
                string query = string.Format("UPDATE DBCONF_BLOQ SET FOL_ACT = {0} + FOL_ACT WHERE CVE_BLOQ = {1}", NumReg, IdBook);
                SqlHelper.ExecuteNonQuery(query, CONFIG.SystemConnectionString);
            } catch (Exception ex) {
                throw new Exception(string.Format("{0}", ex.Message));
            }
        }

        /// <summary>
        /// Actualiza FOL_ACT en la tabla DBCONF_BLOQ según parámetro BookName donde se obtiene Id del Libro
        /// </summary>
        /// <param name="NumReg"></param>
        public void UpdateFolAct(string BookName, int NumReg)
        {
            try {
                CLS_MAESTRA MaestraDal = new CLS_MAESTRA();
                MaestraDal.ConnectionString = CONFIG.SystemConnectionString;
                // The book id comes from BookName through GetBookIdbyTableName, then the same
                // increment is applied as in the overload above.
                int IdBook = MaestraDal.GetBookIdbyTableName(BookName);
                string query = string.Format("UPDATE DBCONF_BLOQ SET FOL_ACT = {0} + FOL_ACT WHERE CVE_BLOQ = {1}", NumReg, IdBook);
                SqlHelper.ExecuteNonQuery(query, CONFIG.SystemConnectionString);
            } catch (Exception ex) {
                throw new Exception(string.Format("{0}", ex.Message));
            }
        }

        /// <summary>
        /// Trunca las tablas de encabezado y detalle de un libro eBook
        /// </summary>
        /// <param name="BookName"></param>
        public void TruncateTable(string BookName)
        {
            try {
                CLS_MAESTRA MaestraDal = new CLS_MAESTRA();
                MaestraDal.ConnectionString = CONFIG.SystemConnectionString;
                string HeaderTableName = MaestraDal.GetHeaderTableName(BookName);
                string DetailTableName = MaestraDal.GetDetailTableName(BookName);
                // Both TRUNCATE statements go to the server as one batch, with 999 passed as the
                // timeout argument.
                string query = string.Format("Truncate table {0}  ", HeaderTableName);
                query += string.Format("Truncate table {0}", DetailTableName);

                SqlHelper.ExecuteNonQuery(query, CONFIG.SystemConnectionString, 999);
            } catch (Exception ex) {
                throw new Exception(string.Format("TruncateTable:{0}", ex.Message));
            }
        }
    }
}
