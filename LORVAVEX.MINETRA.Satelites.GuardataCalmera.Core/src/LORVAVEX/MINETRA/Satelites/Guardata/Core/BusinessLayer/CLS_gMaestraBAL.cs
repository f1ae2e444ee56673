/*
 * Reads and updates documents of the master book: it loads one by ID, saves the fields editable
 * from search, records cancellation, fetches single text columns such as the XML, clears the
 * policy mark and builds output file names. Every query resolves the table name afresh from
 * BookName through CLS_MAESTRA, so a subclass that overrides BookName runs the same SQL on its own
 * book. Query takes its parameters as alternating name and value arguments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer
{
    /// <summary>
    /// Documentos de la maestra de Guardata (libro gMaestra). El satelite AuditaNET usa la misma
    /// logica sobre su propio libro (BookName).
    /// </summary>
    public class CLS_gMaestraBAL
    {
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;
        protected virtual string BookName => "gMaestra";

        /// <summary>
        /// Computed on each access, so it follows the current ConnectionString and BookName at the
        /// cost of one lookup per query.
        /// </summary>
        protected string TableName => new CLS_MAESTRA { ConnectionString = ConnectionString }.GetHeaderTableName(BookName);

        private DataTable Query(string p_Sql, params object[] p_Parametros)
        {
            var l_Parametros = new Hashtable();
            // Arguments pair up as name then value, so ("@Id", 7) is one entry; a trailing odd
            // argument is ignored because the loop needs i + 1 inside the array.
            for (int i = 0; i + 1 < p_Parametros.Length; i += 2)
                l_Parametros.Add(p_Parametros[i], p_Parametros[i + 1]);
            return SqlHelper.ExecuteDatatable(string.Format(p_Sql, TableName), ConnectionString, l_Parametros);
        }

        private string Field(string p_Field, string p_Key, object p_Value)
        {
            // The field and the key are spliced in as column names; only the value is a parameter.
            var l_Table = Query("SELECT [" + p_Field + "] FROM [{0}] WHERE " + p_Key + " = @Valor", "@Valor", p_Value);
            // No row and a NULL cell both give an empty string, so a missing document and an empty
            // column look the same.
            return l_Table.Rows.Count == 0 || l_Table.Rows[0][0] == DBNull.Value ? string.Empty : l_Table.Rows[0][0].ToString();
        }

        /// <summary>El documento con ese ID; null cuando no existe.</summary>
        public CLS_gMaestraInfo GetEntityObject(int p_Id)
        {
            var l_Table = Query("SELECT * FROM [{0}] WHERE ID = @Id", "@Id", p_Id);
            if (l_Table.Rows.Count == 0) return null;
            DataRow l_Row = l_Table.Rows[0];
            // NULL text stays null here, unlike Field, which gives an empty string. NULL numbers
            // become 0, and the int fields are cast from double, so 2024.0 becomes 2024.
            Func<string, string> l_Text = c => l_Row[c] == DBNull.Value ? null : l_Row[c].ToString();
            Func<string, double> l_Number = c => l_Row[c] == DBNull.Value ? 0 : Convert.ToDouble(l_Row[c]);
            // FechaCambioEstatus and SeConvirtioMXN are not read and keep their defaults.
            return new CLS_gMaestraInfo
            {
                ID = p_Id,
                uuid = l_Text("UUID"),
                Año = (int)l_Number("Anio"),
                Mes = l_Text("Mes"),
                Origen = l_Text("Origen"),
                TipoComprobante = l_Text("TipoComprobante"),
                VersionCFDI = l_Text("Version"),
                Serie = l_Text("Serie"),
                Folio = l_Text("Folio"),
                RFCEmisor = l_Text("RFCEmisor"),
                RazonSocialEmisor = l_Text("RazonSocialEmisor"),
                RFCReceptor = l_Text("RFCReceptor"),
                Moneda = l_Text("Moneda"),
                TipoDeCambio = l_Number("TipoCambio"),
                Total = l_Number("Total"),
                Cancelado = l_Row["Cancelado"] != DBNull.Value && Convert.ToBoolean(l_Row["Cancelado"]),
                Informacion = l_Text("Informacion"),
                AcuseCancelado = l_Text("AcuseCancelado"),
                AgrupacionId = (int)l_Number("AgrupacionId"),
                IdPDF = (int)l_Number("IdPDF"),
                XML = l_Text("XML")
            };
        }

        /// <summary>Guarda lo que se cambia de un documento desde la busqueda: año, mes, agrupacion y PDF (0: ninguno).</summary>
        public int Save(CLS_gMaestraInfo p_Info, object p_Comprobante, object p_Recibo)
        {
            // Ids of 0 or less are stored as NULL, which GetEntityObject reads back as 0; the
            // result is the affected row count, which is 0 when the ID is absent.
            return SqlHelper.ExecuteNonQuery(string.Format("UPDATE [{0}] SET Anio = @Anio, Mes = @Mes, AgrupacionId = @Agrupacion, IdPDF = @IdPDF WHERE ID = @Id", TableName), ConnectionString, new Hashtable
            {
                { "@Id", p_Info.ID }, { "@Anio", p_Info.Año }, { "@Mes", p_Info.Mes },
                { "@Agrupacion", p_Info.AgrupacionId > 0 ? (object)p_Info.AgrupacionId : DBNull.Value }, { "@IdPDF", p_Info.IdPDF > 0 ? (object)p_Info.IdPDF : DBNull.Value }
            });
        }

        /// <summary>Guarda el estado de cancelacion del documento; verdadero cuando lo encontro.</summary>
        public bool CancelOnSatellite(CLS_gMaestraInfo p_Info, CLS_gMaestraInfo.FieldNames p_Fields)
        {
            // The two column names come from the FieldNames object, while the ID column is fixed.
            string l_Sql = string.Format("UPDATE [{0}] SET [{1}] = @Cancelado, [{2}] = @Informacion WHERE ID = @Id", TableName, p_Fields.Cancelado, p_Fields.Informacion);
            return SqlHelper.ExecuteNonQuery(l_Sql, ConnectionString, new Hashtable { { "@Id", p_Info.ID }, { "@Cancelado", p_Info.Cancelado }, { "@Informacion", p_Info.Informacion } }) > 0;
        }

        public string GetXML(int p_Id) => Field("XML", "ID", p_Id);

        /// <summary>El XML del documento con ese UUID.</summary>
        public string GetGenericXML(string p_Uuid) => Field("XML", "UUID", p_Uuid);

        public string GetAcuseCancelado(int p_Id) => Field("AcuseCancelado", "ID", p_Id);

        /// <summary>Quita la marca de poliza generada a los documentos.</summary>
        public void DesmarcarPoliza(List<string> p_Ids)
        {
            // Runs one update per id, each parsed with Convert.ToInt32, so a non-numeric id throws
            // after the earlier updates were already sent.
            foreach (string l_Id in p_Ids)
                SqlHelper.ExecuteNonQuery(string.Format("UPDATE [{0}] SET PolizaGenerada = 0, FechaGeneracionPoliza = NULL WHERE ID = @Id", TableName), ConnectionString, new Hashtable { { "@Id", Convert.ToInt32(l_Id) } });
        }

        /// <summary>
        /// Nombre del archivo de salida: el formato con SERIE, FOLIO, UUID, RFCEMISOR y RFCRECEPTOR
        /// sustituidos por los del documento; sin formato, el UUID.
        /// </summary>
        public string GetMaestraOutputFileName(CLS_gMaestraInfo p_Info, string p_Format)
        {
            // A null, empty or whitespace format gives the bare UUID.
            if (string.IsNullOrWhiteSpace(p_Format)) return p_Info.uuid;
            // Replacements are case-sensitive and run in order, so text from an earlier value can
            // be replaced again. The format SERIE-FOLIO with Serie A and Folio 15 gives A-15, but
            // a Serie containing FOLIO would also take the folio.
            return p_Format.Replace("SERIE", p_Info.Serie).Replace("FOLIO", p_Info.Folio).Replace("UUID", p_Info.uuid)
                .Replace("RFCEMISOR", p_Info.RFCEmisor).Replace("RFCRECEPTOR", p_Info.RFCReceptor);
        }
    }
}
