/*
 * Reads and writes the satellite's small catalog tables: agrupaciones, group names, group
 * membership and comprobante headers. Each class names a book. On every call, the shared Query
 * helper asks CLS_MAESTRA for that book's header table, puts it in place of {0} in the SQL and
 * runs it on the instance's connection string. Values reach the SQL only as @ parameters; the
 * table name is the only formatted text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer
{
    /// <summary>
    /// Base de los catalogos del satelite: la tabla de encabezado de su libro (BookName).
    /// </summary>
    public abstract class CLS_CatalogoBAL
    {
        /// <summary>
        /// Defaults to the system connection. Set it before calling, because it also picks the
        /// database where the table name is looked up.
        /// </summary>
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;
        protected abstract string BookName { get; }

        /// <summary>
        /// The SQL goes through string.Format, so {0} is the table and any literal brace must be
        /// doubled; a null parameter table becomes an empty one.
        /// </summary>
        protected DataTable Query(string p_Sql, Hashtable p_Parameters = null)
        {
            return SqlHelper.ExecuteDatatable(string.Format(p_Sql, new CLS_MAESTRA { ConnectionString = ConnectionString }.GetHeaderTableName(BookName)), ConnectionString, p_Parameters ?? new Hashtable());
        }
    }

    /// <summary>Agrupaciones que se asignan a los documentos (libro gAgrupaciones).</summary>
    public class CLS_AgrupacionesBAL : CLS_CatalogoBAL
    {
        protected override string BookName => "gAgrupaciones";

        public List<CLS_AgrupacionesInfo> GetEntityObjects()
        {
            var l_Result = new List<CLS_AgrupacionesInfo>();
            // Rows are sorted by name; a NULL Nombre or Descripcion becomes an empty string, since
            // DBNull converts to empty text.
            foreach (DataRow l_Row in Query("SELECT ID, Nombre, Descripcion FROM [{0}] ORDER BY Nombre").Rows)
                l_Result.Add(new CLS_AgrupacionesInfo { Id = Convert.ToInt32(l_Row["ID"]), Nombre = l_Row["Nombre"].ToString(), Descripcion = l_Row["Descripcion"].ToString() });
            return l_Result;
        }
    }

    /// <summary>Nombres de los grupos de documentos (libro gGruposNombres).</summary>
    public class CLS_GruposNombresBAL : CLS_CatalogoBAL
    {
        protected override string BookName => "gGruposNombres";

        public List<CLS_GruposNombresInfo> GetEntityObjects()
        {
            var l_Result = new List<CLS_GruposNombresInfo>();
            foreach (DataRow l_Row in Query("SELECT ID, Nombre, Fecha, Usuario FROM [{0}] ORDER BY ID").Rows)
                l_Result.Add(new CLS_GruposNombresInfo { Id = Convert.ToInt32(l_Row["ID"]), Nombre = l_Row["Nombre"].ToString(), Fecha = Convert.ToDateTime(l_Row["Fecha"]), Usuario = l_Row["Usuario"].ToString() });
            return l_Result;
        }

        /// <summary>Da de alta el grupo a nombre del usuario; regresa su Id.</summary>
        public int Insert(string p_Nombre)
        {
            // Both statements run as one batch, so SCOPE_IDENTITY returns the identity this insert
            // produced, read from the first cell; the date comes from the local clock and the user
            // is the session's initials.
            return Convert.ToInt32(Query("INSERT INTO [{0}] (Nombre, Fecha, Usuario) VALUES (@Nombre, @Fecha, @Usuario); SELECT SCOPE_IDENTITY()",
                new Hashtable { { "@Nombre", p_Nombre }, { "@Fecha", DateTime.Now }, { "@Usuario", gUsuario.Iniciales } }).Rows[0][0]);
        }
    }

    /// <summary>Documentos de cada grupo (libro gGruposComprobantes).</summary>
    public class CLS_GruposComprobantesBAL : CLS_CatalogoBAL
    {
        protected override string BookName => "gGruposComprobantes";

        public void Insert(int p_IdGrupo, List<CLS_gMaestraInfo> p_Documentos)
        {
            // Each document gets its own insert call; an empty list issues no query.
            foreach (var l_Documento in p_Documentos)
                Query("INSERT INTO [{0}] (IdGrupo, IdMaestra) VALUES (@Grupo, @Maestra)", new Hashtable { { "@Grupo", p_IdGrupo }, { "@Maestra", l_Documento.ID } });
        }

        /// <summary>Los IDs de los documentos del grupo.</summary>
        public List<int> GetDocumentos(int p_IdGrupo)
        {
            var l_Result = new List<int>();
            // Only IdMaestra is selected, so column 0 holds it; the list is ascending and is empty
            // when the group has no documents.
            foreach (DataRow l_Row in Query("SELECT IdMaestra FROM [{0}] WHERE IdGrupo = @Grupo ORDER BY IdMaestra", new Hashtable { { "@Grupo", p_IdGrupo } }).Rows)
                l_Result.Add(Convert.ToInt32(l_Row[0]));
            return l_Result;
        }
    }

    /// <summary>Encabezados de los comprobantes (libro gComprobanteENC).</summary>
    public class CLS_gComprobanteBAL : CLS_CatalogoBAL
    {
        protected override string BookName => "gComprobanteENC";

        /// <summary>El comprobante del documento de la maestra con ese ID; vacio cuando no hay.</summary>
        public CLS_gComprobanteInfo GetEntityObject(int p_IdMaestra)
        {
            var l_Table = Query("SELECT ID, IdMaestra, SelloCFD FROM [{0}] WHERE IdMaestra = @Maestra", new Hashtable { { "@Maestra", p_IdMaestra } });
            // When there is no header row, the result has only IdMaestra set and ID 0; null is
            // never returned.
            if (l_Table.Rows.Count == 0) return new CLS_gComprobanteInfo { IdMaestra = p_IdMaestra };
            // There is no ORDER BY, so if several rows share the IdMaestra, the first row the
            // database returns is used.
            return new CLS_gComprobanteInfo { ID = Convert.ToInt32(l_Table.Rows[0]["ID"]), IdMaestra = p_IdMaestra, SelloCFD = l_Table.Rows[0]["SelloCFD"].ToString() };
        }
    }

    /// <summary>Recibos de nomina (libro gRecibos).</summary>
    public class CLS_ReciboBAL : CLS_CatalogoBAL
    {
        /// <summary>
        /// Only names the book; it has no public members of its own.
        /// </summary>
        protected override string BookName => "gRecibos";
    }
}
