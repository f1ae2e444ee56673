/*
 * Keeps a log book of changes to the company calendar. GetBookStructure defines its six header
 * fields, and PushBitacora writes one entry through the generic book insert. AltergBitacora fills
 * an empty log from the live calendar periods. Both write paths use the same field names. The
 * filling path writes straight into the header table that CLS_MAESTRA returns, and numbers its
 * rows itself from the book's current folio.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace BusinessLayer
{
    /// <summary>
    /// Bitacora del calendario de la empresa: un registro por cada cambio a sus periodos.
    /// </summary>
    public class CLS_BitacoraCalendarioBAL
    {
        /// <summary>
        /// The same name identifies the structure, the insert target and the folio row looked up by
        /// book id, so all three must agree.
        /// </summary>
        public const string BookName = "BitacoraCalendarioCalmera";

        public CLS_BookStructure GetBookStructure(string p_AssemblyName)
        {
            var l_Book = new CLS_BookStructure
            {
                BookName = BookName,
                Description = "Bitacora del calendario de la empresa",
                AssemblyName = p_AssemblyName
            };
            // These names must match the keys used in PushBitacora and the column names set in
            // AltergBitacora.
            l_Book.HeaderFields.Add(new CLS_FieldStructure("Fecha", ModEnums.FieldType.fFecha));
            l_Book.HeaderFields.Add(new CLS_FieldStructure("Usuario", ModEnums.FieldType.fTexto, 50));
            l_Book.HeaderFields.Add(new CLS_FieldStructure("Accion", ModEnums.FieldType.fTexto, 50));
            l_Book.HeaderFields.Add(new CLS_FieldStructure("IdPeriodo", ModEnums.FieldType.fEntero));
            l_Book.HeaderFields.Add(new CLS_FieldStructure("Anio", ModEnums.FieldType.fEntero));
            l_Book.HeaderFields.Add(new CLS_FieldStructure("Descripcion", ModEnums.FieldType.fTexto, 250));
            return l_Book;
        }

        /// <summary>Agrega un registro a la bitacora.</summary>
        public int PushBitacora(string p_Accion, int p_IdPeriodo, int p_Anio, string p_Descripcion)
        {
            // Every value is passed as text together with its field type, and the user comes from
            // gUsuario rather than from the caller.
            var l_Campos = new List<CLS_FieldValues>
            {
                new CLS_FieldValues("Fecha", DateTime.Now.ToString(), ModEnums.FieldType.fFecha),
                new CLS_FieldValues("Usuario", gUsuario.Iniciales, ModEnums.FieldType.fTexto),
                new CLS_FieldValues("Accion", p_Accion, ModEnums.FieldType.fTexto),
                new CLS_FieldValues("IdPeriodo", p_IdPeriodo.ToString(), ModEnums.FieldType.fEntero),
                new CLS_FieldValues("Anio", p_Anio.ToString(), ModEnums.FieldType.fEntero),
                new CLS_FieldValues("Descripcion", p_Descripcion, ModEnums.FieldType.fTexto)
            };
            return Functions.InsertinBook(BookName, l_Campos, null, CONFIG.SystemConnectionString);
        }

        /// <summary>
        /// Cuando la bitacora esta vacia (recien creada o alterada), le inserta un registro de alta
        /// por cada periodo vigente del calendario, de una sola vez, y avanza su folio.
        /// </summary>
        public void AltergBitacora()
        {
            var l_Maestra = new CLS_MAESTRA();
            string l_Bitacora = l_Maestra.GetHeaderTableName(BookName);
            string l_Calendario = l_Maestra.GetHeaderTableName(CLS_CalendarizacionEmpresaDAL.BookName);
            // Any existing entry stops the fill, so running it again never duplicates the initial
            // load.
            if (Convert.ToInt32(SqlHelper.ExecuteScalar(string.Format("SELECT COUNT(*) FROM [{0}]", l_Bitacora), CONFIG.SystemConnectionString)) > 0)
                return;
            // NUM_DOC > 0 skips periods removed by logical deletion, which keep a negative key.
            // Ordering by NUM_DOC makes the new folios follow the period order.
            DataTable l_Periodos = SqlHelper.ExecuteDatatable(string.Format("SELECT * FROM [{0}] WHERE NUM_DOC > 0 ORDER BY NUM_DOC", l_Calendario), CONFIG.SystemConnectionString);
            if (l_Periodos.Rows.Count == 0)
                return;

            var l_StructureDAL = new CLS_StructureBookDAL();
            // The returned table is the row template and the batch later passed to BulkIns.
            DataTable l_Registros = l_StructureDAL.GetStructure(BookName, 1);
            int l_IdLibro = new CLS_Book().GetBookId(BookName);
            // Folios continue from FOL_ACT: with FOL_ACT 10 and three periods, the rows get
            // NUM_DOC 11, 12 and 13.
            int l_Folio = Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT FOL_ACT FROM DBCONF_BLOQ WHERE CVE_BLOQ = @Libro", CONFIG.SystemConnectionString, new Hashtable { { "@Libro", l_IdLibro } }));
            foreach (DataRow l_Periodo in l_Periodos.Rows)
            {
                DataRow l_Registro = l_Registros.NewRow();
                l_Registro["NUM_DOC"] = ++l_Folio;
                l_Registro["Fecha"] = DateTime.Now;
                l_Registro["Usuario"] = gUsuario.Iniciales;
                l_Registro["Accion"] = "Alta";
                l_Registro["IdPeriodo"] = l_Periodo["NUM_DOC"];
                l_Registro["Anio"] = l_Periodo["Anio"];
                // FrecuenciaPeriodo holds the same label that the calendar passes as the
                // description on each later entry.
                l_Registro["Descripcion"] = l_Periodo["FrecuenciaPeriodo"];
                l_Registros.Rows.Add(l_Registro);
            }
            l_StructureDAL.BulkIns(l_Bitacora, l_Registros);
            // The row count is passed after the bulk insert so the stored folio can move past the
            // numbers just assigned.
            l_StructureDAL.UpdateFolAct(l_IdLibro, l_Registros.Rows.Count);
        }
    }
}
