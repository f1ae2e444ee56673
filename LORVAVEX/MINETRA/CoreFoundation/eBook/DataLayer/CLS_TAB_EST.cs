/*
 * Writes and reads help entries in dbTAB_EST. Each entry names a table, two of its fields and
 * their headers. CLS_TAB_EST inserts one entry and returns its new identity. CLS_HELP inherits the
 * same connection string and loads every entry whose description matches an example. Both run
 * through SqlHelper with @-named parameters, so they join the shared transaction whenever
 * SqlHelper.CHKConnections is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.DataLayer
{
    /// <summary>
    /// Tablas estandar (dbTAB_EST): alta de registros.
    /// </summary>
    public class CLS_TAB_EST
    {
        /// <summary>
        /// Defaults to the system connection string, and callers may point it elsewhere before
        /// calling Insert or FindBy.
        /// </summary>
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

        /// <summary>Da de alta el registro; regresa su Id.</summary>
        public int Insert(CLS_TabEstInfo p_Info)
        {
            // The batch inserts the row and then runs SELECT SCOPE_IDENTITY(), which returns the
            // identity just created in this scope as a decimal. Convert.ToInt32 turns that value
            // into the Id.
            return Convert.ToInt32(SqlHelper.ExecuteScalar("INSERT INTO dbTAB_EST (CODE, DESCRIPTION, TABLENAME, FIELD1, FIELD2, HEADER1, HEADER2) VALUES (@Codigo, @Descripcion, @Tabla, @Campo1, @Campo2, @Titulo1, @Titulo2); SELECT SCOPE_IDENTITY()", ConnectionString, new Hashtable
            {
                { "@Codigo", p_Info.Code },
                { "@Descripcion", p_Info.Description },
                { "@Tabla", p_Info.TableName },
                { "@Campo1", p_Info.Field1 },
                { "@Campo2", p_Info.Field2 },
                { "@Titulo1", p_Info.Header1 },
                { "@Titulo2", p_Info.Header2 }
            }));
        }
    }

    /// <summary>
    /// Ayudas: las tablas estandar que listan los campos de una tabla para escoger un valor.
    /// </summary>
    public class CLS_HELP : CLS_TAB_EST
    {
        /// <summary>Las ayudas con la descripcion del ejemplo.</summary>
        public List<CLS_TabEstInfo> FindBy(CLS_TabEstInfo p_Example)
        {
            var l_Result = new List<CLS_TabEstInfo>();
            // Only the Description of the example acts as a filter. Matches come back in ascending
            // ID order, and no match gives an empty list.
            var l_Table = SqlHelper.ExecuteDatatable("SELECT * FROM dbTAB_EST WHERE DESCRIPTION = @Descripcion ORDER BY ID", ConnectionString, new Hashtable { { "@Descripcion", p_Example.Description } });
            foreach (DataRow l_Row in l_Table.Rows)
                l_Result.Add(new CLS_TabEstInfo
                {
                    Id = Convert.ToInt32(l_Row["ID"]),
                    Code = l_Row["CODE"].ToString(),
                    Description = l_Row["DESCRIPTION"].ToString(),
                    TableName = l_Row["TABLENAME"].ToString(),
                    Field1 = l_Row["FIELD1"].ToString(),
                    Field2 = l_Row["FIELD2"].ToString(),
                    Header1 = l_Row["HEADER1"].ToString(),
                    Header2 = l_Row["HEADER2"].ToString()
                });
            return l_Result;
        }
    }
}
