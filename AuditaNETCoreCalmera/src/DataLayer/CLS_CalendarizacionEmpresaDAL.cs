/*
 * Reads and writes company calendar periods kept in the eBook named by BookName, mapping rows of
 * its header table to CLS_CalendarizacionEmpresaINFO objects. The constructor resolves the header
 * table name once from the system connection string. The reads, Insert and Update do nothing when
 * that name is empty, while Delete, ReplaceYear and ExistRegist build their SQL with it
 * regardless. Delete marks a row as removed by negating its NUM_DOC, which GetEntityObjects
 * filters out, while ReplaceYear physically removes a whole year.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;
using ENT = EntityObjects;

namespace DataLayer
{
    class CLS_CalendarizacionEmpresaDAL
    {
        /// <summary>
        /// Resolves the eBook's physical table name; created only when a system connection string
        /// is configured.
        /// </summary>
        private CLS_MAESTRA MaestraDal;
        /// <summary>
        /// Logical book name, used both to look up the header table and as the target of
        /// InsertinBook and UpdateinBook.
        /// </summary>
        public const string BookName = "CalendarizacionEmpCalmera";
        private string ConnectionString;
        /// <summary>
        /// Stays null when no connection string was configured, which turns the reads, Insert and
        /// Update into no-ops.
        /// </summary>
        private string HeaderTableName;

        public CLS_CalendarizacionEmpresaDAL()
        {
            // Without a system connection string no field is set, so later calls see a null table
            // name.
            if (!string.IsNullOrEmpty(CONFIG.SystemConnectionString))
            {
                ConnectionString = CONFIG.SystemConnectionString;
                MaestraDal = new CLS_MAESTRA();
                MaestraDal.ConnectionString = ConnectionString;
                HeaderTableName = MaestraDal.GetHeaderTableName(CLS_CalendarizacionEmpresaDAL.BookName);
            }
        }

        /// <summary>
        /// Returns the record whose NUM_DOC equals Id, or null when there is no table name or no
        /// matching row. Id.ToString() is never empty, so only the table name check matters. A
        /// negative Id finds a row removed by Delete, e.g. Id -15 after Delete(15).
        /// </summary>
        public ENT.CLS_CalendarizacionEmpresaINFO GetEntityObject(int Id)
        {
            if (!string.IsNullOrEmpty(HeaderTableName) && !string.IsNullOrEmpty(Id.ToString()))
            {
                string query = string.Format("SELECT * FROM {0} WHERE {1}={2}", HeaderTableName, "NUM_DOC", Id);

                DataTable table = SqlHelper.ExecuteDatatable(query, ConnectionString);

                if (table != null && table.Rows.Count > 0)
                {
                    return GetEntityObject(table.Rows[0]);
                }
            }

            return null;
        }

        /// <summary>
        /// Los periodos vigentes (NUM_DOC positivo) del año, en orden de fecha.
        /// </summary>
        public List<ENT.CLS_CalendarizacionEmpresaINFO> GetEntityObjects(int Anio)
        {
            var list = new List<ENT.CLS_CalendarizacionEmpresaINFO>();
            if (!string.IsNullOrEmpty(HeaderTableName))
            {
                // NUM_DOC > 0 leaves out rows negated by Delete; the year is passed as the @Anio
                // parameter instead of being formatted into the text.
                string query = string.Format("SELECT * FROM {0} WHERE NUM_DOC > 0 AND Anio = @Anio ORDER BY Fechainicio, Frecuencia, Periodo", HeaderTableName);
                foreach (DataRow row in SqlHelper.ExecuteDatatable(query, ConnectionString, new System.Collections.Hashtable { { "@Anio", Anio } }).Rows)
                    list.Add(GetEntityObject(row));
            }
            return list;
        }

        /// <summary>
        /// Copies each column only when it is not DBNull, so a null column leaves the property at
        /// its default. Periodo, NumMes, Anio and the dates are unboxed with a direct cast, which
        /// requires the column to hold exactly int or DateTime; NUM_DOC goes through
        /// Convert.ToInt32 and accepts other numeric types.
        /// </summary>
        private ENT.CLS_CalendarizacionEmpresaINFO GetEntityObject(DataRow row)
        {
            if (row != null)
            {
                ENT.CLS_CalendarizacionEmpresaINFO CalendarizacionEmpresa = new ENT.CLS_CalendarizacionEmpresaINFO();

                if (row["NUM_DOC"] != DBNull.Value)
                    CalendarizacionEmpresa.Id = Convert.ToInt32(row["NUM_DOC"]);

                if (row["Frecuencia"] != DBNull.Value)
                    CalendarizacionEmpresa.Frecuencia = row["Frecuencia"].ToString();

                if (row["Periodo"] != DBNull.Value)
                    CalendarizacionEmpresa.Periodo = (int)row["Periodo"];

                if (row["FrecuenciaPeriodo"] != DBNull.Value)
                    CalendarizacionEmpresa.Frec_Pec = row["FrecuenciaPeriodo"].ToString();

                if (row["NumMes"] != DBNull.Value)
                    CalendarizacionEmpresa.NumMes = (int)row["NumMes"];

                if (row["Mes"] != DBNull.Value)
                    CalendarizacionEmpresa.Mes = row["Mes"].ToString();

                if (row["Anio"] != DBNull.Value)
                    CalendarizacionEmpresa.Anio = (int)row["Anio"];

                if (row["Fecha"] != DBNull.Value)
                    CalendarizacionEmpresa.Fecha = (DateTime)row["Fecha"];

                if (row["Fechainicio"] != DBNull.Value)
                    CalendarizacionEmpresa.Fechainicio = (DateTime)row["Fechainicio"];

                if (row["FechaFinal"] != DBNull.Value)
                    CalendarizacionEmpresa.FechaFinal = (DateTime)row["FechaFinal"];

                return CalendarizacionEmpresa;
            }
            else
            {
                throw new ArgumentNullException("El Valor del registro especificado está vacio.");
            }
        }

        ///<summary>
        /// Inserta el registro a la tabla.
        /// </summary>
        /// <returns>Regresa el identificador del movimiento que fue insertado.</returns>
        public int Insert(ENT.CLS_CalendarizacionEmpresaINFO CalendarizacionEmpresa)
        {
            // NUM_DOC is not among the fields, so the book assigns the identifier. Returns 0 when
            // the entity is null or the header table name is empty.
            try {
                if (CalendarizacionEmpresa != null)
                {
                    List<CLS_FieldValues> fieldList = new List<CLS_FieldValues>();

                    // Frecuencia and Frec_Pec are read with ToString(), so a null value throws
                    // here and surfaces through the catch below; Mes is passed as is.
                    fieldList.Add(new CLS_FieldValues("Frecuencia", CalendarizacionEmpresa.Frecuencia.ToString(), ModEnums.FieldType.fTexto));

                    fieldList.Add(new CLS_FieldValues("Periodo", CalendarizacionEmpresa.Periodo.ToString(), ModEnums.FieldType.fEntero));

                    fieldList.Add(new CLS_FieldValues("FrecuenciaPeriodo", CalendarizacionEmpresa.Frec_Pec.ToString(), ModEnums.FieldType.fTexto));

                    fieldList.Add(new CLS_FieldValues("NumMes", CalendarizacionEmpresa.NumMes.ToString(), ModEnums.FieldType.fEntero));

                    fieldList.Add(new CLS_FieldValues("Mes", CalendarizacionEmpresa.Mes, ModEnums.FieldType.fTexto));

                    fieldList.Add(new CLS_FieldValues("Anio", CalendarizacionEmpresa.Anio.ToString(), ModEnums.FieldType.fEntero));

                    // Dates become text through DateTime.ToString(), so their format follows the
                    // current culture.
                    fieldList.Add(new CLS_FieldValues("Fecha", CalendarizacionEmpresa.Fecha.ToString(), ModEnums.FieldType.fFecha));

                    fieldList.Add(new CLS_FieldValues("Fechainicio", CalendarizacionEmpresa.Fechainicio.ToString(), ModEnums.FieldType.fFecha));

                    fieldList.Add(new CLS_FieldValues("FechaFinal", CalendarizacionEmpresa.FechaFinal.ToString(), ModEnums.FieldType.fFecha));

                    if (!string.IsNullOrEmpty(HeaderTableName))
                    {
                        return Functions.InsertinBook(BookName, fieldList, null, ConnectionString);
                    }
                }
            } catch (Exception ex) {
                throw new Exception(ex.Message);
            }

            return 0;
        }

        ///<summary>
        /// Actualiza un registro
        /// </summary>
        /// <returns></returns>
        public int Update(ENT.CLS_CalendarizacionEmpresaINFO CalendarizacionEmpresa)
        {
            // Sends the same nine fields as Insert and targets the row by the entity's Id. Returns
            // 0 for a null entity or an empty table name.
            try {
                if (CalendarizacionEmpresa != null)
                {
                    List<CLS_FieldValues> fieldList = new List<CLS_FieldValues>();

                    fieldList.Add(new CLS_FieldValues("Frecuencia", CalendarizacionEmpresa.Frecuencia.ToString(), ModEnums.FieldType.fTexto));

                    fieldList.Add(new CLS_FieldValues("Periodo", CalendarizacionEmpresa.Periodo.ToString(), ModEnums.FieldType.fEntero));

                    fieldList.Add(new CLS_FieldValues("FrecuenciaPeriodo", CalendarizacionEmpresa.Frec_Pec.ToString(), ModEnums.FieldType.fTexto));

                    fieldList.Add(new CLS_FieldValues("NumMes", CalendarizacionEmpresa.NumMes.ToString(), ModEnums.FieldType.fEntero));

                    fieldList.Add(new CLS_FieldValues("Mes", CalendarizacionEmpresa.Mes, ModEnums.FieldType.fTexto));

                    fieldList.Add(new CLS_FieldValues("Anio", CalendarizacionEmpresa.Anio.ToString(), ModEnums.FieldType.fEntero));

                    fieldList.Add(new CLS_FieldValues("Fecha", CalendarizacionEmpresa.Fecha.ToString(), ModEnums.FieldType.fFecha));

                    fieldList.Add(new CLS_FieldValues("Fechainicio", CalendarizacionEmpresa.Fechainicio.ToString(), ModEnums.FieldType.fFecha));

                    fieldList.Add(new CLS_FieldValues("FechaFinal", CalendarizacionEmpresa.FechaFinal.ToString(), ModEnums.FieldType.fFecha));

                    if (!string.IsNullOrEmpty(HeaderTableName))
                    {
                        return Functions.UpdateinBook(BookName, fieldList, null, CalendarizacionEmpresa.Id, ConnectionString);
                    }
                }
            } catch (Exception ex) {
                // The original exception is replaced by one carrying only its message, prefixed
                // with Update:.
                throw new Exception(string.Format("Update:{0}", ex.Message));
            }
            return 0;
        }

        ///<summary>
        /// Elimina el registro.
        /// </summary>
        /// <returns></returns>
        public int Delete(int Id)
        {
            // Soft delete: NUM_DOC 15 becomes -15, so GetEntityObjects no longer lists it and a
            // second Delete(15) matches no row. Unlike the reads, this does not check the table
            // name first.
            string query = string.Format("UPDATE {0} SET NUM_DOC = NUM_DOC * -1 WHERE NUM_DOC = {1}; SELECT @@RowCount ", HeaderTableName, Id);
            return SqlHelper.ExecuteNonQuery(query, ConnectionString);
        }

        ///<summary>
        /// Realiza el replace del año.
        /// </summary>
        /// <returns></returns>
        public int ReplaceYear(int Anio)
        {
            // Removes every row of the year, including rows already negated by Delete; nothing is
            // inserted here.
            string query = string.Format( @"Delete {0} WHERE {1}={2} ",
                                            HeaderTableName, "Anio", Anio);

            return SqlHelper.ExecuteNonQuery(query, ConnectionString);
        }

        ///<summary>
        /// Verifica si existe el registro.
        /// </summary>
        /// <returns></returns>
        public int ExistRegist(string Mes,int NumMes,string Frecuencia,int Periodo,int Anio)
        {
            try {
                StringBuilder query = new StringBuilder();

                // Text values are turned from null to an empty string and have single quotes
                // doubled before being quoted, e.g. a'b becomes 'a''b'; the numbers are formatted
                // directly. NUM_DOC is not filtered, so a row removed by Delete still counts as
                // existing.
                query.AppendFormat("IF EXISTS (SELECT * FROM {0} WHERE {1} ='{2}' AND {3}={4} AND {5}='{6}' AND {7}={8} AND {9}={10} ) ", HeaderTableName, "Mes", (Mes ?? string.Empty).Replace("'", "''"), "NumMes", NumMes, "Frecuencia", (Frecuencia ?? string.Empty).Replace("'", "''"), "Periodo", Periodo, "Anio", Anio);
                query.AppendLine("BEGIN ");
                query.AppendLine("SELECT 1 ");
                query.AppendLine("END ");
                query.AppendLine("ELSE ");
                query.AppendLine("SELECT 0 ");

                // The batch always selects one value, 1 when a match exists and 0 otherwise;
                // errors are rethrown with the prefix ExistRegist:.
                return Convert.ToInt32(SqlHelper.ExecuteScalar(query.ToString(), ConnectionString));
            } catch (Exception ex) {
                throw new Exception(string.Format("ExistRegist:{0}", ex.Message));
            }
        }
    }
}
