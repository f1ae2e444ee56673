/*
 * Writes records into a book's header and detail tables, whose names come from the DBCONF_BLOQ
 * catalog. Field values arrive as text in CLS_FieldValues and are converted to int, DateTime or
 * string when they become the parameters @p0, @p1 and so on, by position. InsertinBook takes the
 * next folio from the catalog and uses it as NUM_DOC for the header and for every detail row.
 * UpdateinBook rewrites the header and, when a detail list is given, replaces all detail rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer
{
    public static class ModEnums
    {
        /// <summary>
        /// The same values drive SqlType in CLS_FieldStructure, so a field's column type matches
        /// the conversion GetValue applies.
        /// </summary>
        public enum FieldType { fTexto, fEntero, fFecha }
    }

    /// <summary>
    /// Valor de un campo de un libro, en texto, con el tipo con el que se guarda.
    /// </summary>
    public class CLS_FieldValues
    {
        public string FieldName { get; set; }
        public string Value { get; set; }
        public ModEnums.FieldType FieldType { get; set; }

        public CLS_FieldValues(string p_FieldName, string p_Value, ModEnums.FieldType p_FieldType)
        {
            FieldName = p_FieldName;
            Value = p_Value;
            FieldType = p_FieldType;
        }

        /// <summary>El valor convertido a su tipo: los enteros y las fechas vienen en la cultura actual.</summary>
        public object GetValue()
        {
            // A null value becomes DBNull, so the column is written as NULL. An empty string is
            // not null, so for fEntero or fFecha it goes to the parser and fails.
            if (Value == null) return DBNull.Value;
            switch (FieldType)
            {
                // int.Parse and DateTime.Parse use the current culture and throw FormatException
                // on text they cannot read.
                case ModEnums.FieldType.fEntero: return int.Parse(Value);
                case ModEnums.FieldType.fFecha: return DateTime.Parse(Value);
                default: return Value;
            }
        }
    }

    /// <summary>
    /// Alta y cambio de registros de un libro: el encabezado lleva NUM_DOC, el folio que se toma
    /// del catalogo (FOL_ACT), y cada renglon de detalle lleva NUM_DOC y NUM_REN.
    /// </summary>
    public static class Functions
    {
        /// <summary>Inserta el registro en el libro y regresa su NUM_DOC.</summary>
        public static int InsertinBook(string p_BookName, List<CLS_FieldValues> p_Header, List<List<CLS_FieldValues>> p_Detail, string p_ConnectionString)
        {
            var l_Maestra = new CLS_MAESTRA { ConnectionString = p_ConnectionString };
            // Both statements run in one call: the folio is incremented and the new value read
            // back. A book whose FOL_ACT is 0 therefore gets NUM_DOC 1 for its first record.
            int l_NumDoc = Convert.ToInt32(SqlHelper.ExecuteScalar(
                "UPDATE DBCONF_BLOQ SET FOL_ACT = FOL_ACT + 1 WHERE NOM_BLOQ = @Libro; SELECT FOL_ACT FROM DBCONF_BLOQ WHERE NOM_BLOQ = @Libro",
                p_ConnectionString, new Hashtable { { "@Libro", p_BookName } }));
            // The header goes in with NUM_DOC only; passing null for p_NumRen keeps NUM_REN out of
            // the statement.
            Insert(l_Maestra.GetHeaderTableName(p_BookName), p_Header, l_NumDoc, null, p_ConnectionString);
            InsertDetail(l_Maestra.GetDetailTableName(p_BookName), p_Detail, l_NumDoc, p_ConnectionString);
            return l_NumDoc;
        }

        /// <summary>Actualiza el registro NUM_DOC = p_Id (y reemplaza su detalle); regresa los registros cambiados.</summary>
        public static int UpdateinBook(string p_BookName, List<CLS_FieldValues> p_Header, List<List<CLS_FieldValues>> p_Detail, int p_Id, string p_ConnectionString)
        {
            var l_Maestra = new CLS_MAESTRA { ConnectionString = p_ConnectionString };
            var l_Parameters = Parameters(p_Header);
            l_Parameters.Add("@NUM_DOC", p_Id);
            // Fields map by position, so fields A and B give SET [A] = @p0, [B] = @p1, matching
            // the names built by Parameters. p_Header needs at least one field to form the SET
            // list.
            string l_Sql = string.Format("UPDATE [{0}] SET {1} WHERE NUM_DOC = @NUM_DOC", l_Maestra.GetHeaderTableName(p_BookName),
                string.Join(", ", p_Header.Select((f, i) => string.Format("[{0}] = @p{1}", f.FieldName, i))));
            int l_Result = SqlHelper.ExecuteNonQuery(l_Sql, p_ConnectionString, l_Parameters);
            // A null detail leaves existing rows alone. Any non-null list, even an empty one,
            // deletes all rows and reinserts the list numbered from 1.
            if (p_Detail != null)
            {
                string l_Detail = l_Maestra.GetDetailTableName(p_BookName);
                SqlHelper.ExecuteNonQuery(string.Format("DELETE FROM [{0}] WHERE NUM_DOC = @NUM_DOC", l_Detail), p_ConnectionString, new Hashtable { { "@NUM_DOC", p_Id } });
                InsertDetail(l_Detail, p_Detail, p_Id, p_ConnectionString);
            }
            // The count covers the header update only, not the detail rows.
            return l_Result;
        }

        private static void InsertDetail(string p_Table, List<List<CLS_FieldValues>> p_Detail, int p_NumDoc, string p_ConnectionString)
        {
            if (p_Detail == null) return;
            // Rows get NUM_REN 1, 2, 3 and so on, in list order.
            for (int l_Ren = 0; l_Ren < p_Detail.Count; l_Ren++)
                Insert(p_Table, p_Detail[l_Ren], p_NumDoc, l_Ren + 1, p_ConnectionString);
        }

        private static void Insert(string p_Table, List<CLS_FieldValues> p_Fields, int p_NumDoc, int? p_NumRen, string p_ConnectionString)
        {
            var l_Parameters = Parameters(p_Fields);
            l_Parameters.Add("@NUM_DOC", p_NumDoc);
            var l_Columns = new List<string> { "NUM_DOC" };
            if (p_NumRen.HasValue)
            {
                l_Parameters.Add("@NUM_REN", p_NumRen.Value);
                l_Columns.Add("NUM_REN");
            }
            l_Columns.AddRange(p_Fields.Select(f => f.FieldName));
            // With NUM_REN and fields A and B this yields INSERT INTO [T] ([NUM_DOC], [NUM_REN],
            // [A], [B]) VALUES (@NUM_DOC, @NUM_REN, @p0, @p1). Take picks only the key columns for
            // named parameters, and the fields follow as @p by position.
            string l_Sql = string.Format("INSERT INTO [{0}] ({1}) VALUES ({2})", p_Table,
                string.Join(", ", l_Columns.Select(c => "[" + c + "]")),
                string.Join(", ", l_Columns.Take(p_NumRen.HasValue ? 2 : 1).Select(c => "@" + c).Concat(p_Fields.Select((f, i) => "@p" + i))));
            SqlHelper.ExecuteNonQuery(l_Sql, p_ConnectionString, l_Parameters);
        }

        private static Hashtable Parameters(List<CLS_FieldValues> p_Fields)
        {
            var l_Parameters = new Hashtable();
            for (int i = 0; i < p_Fields.Count; i++)
                l_Parameters.Add("@p" + i, p_Fields[i].GetValue());
            return l_Parameters;
        }
    }
}
