/*
 * Reads and writes file attachments in dbFILE_ATTACH. Each attachment is tied to a record by a
 * program name (PROGRAMSEC) and a record number (IDSEC). Both GetFileAttach overloads go through
 * Find, which maps the first matching row. Save inserts or updates depending on Id and writes the
 * resulting Id back into the object.
 */
using System;
using System.Collections;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer
{
    /// <summary>
    /// Archivos adjuntos (dbFILE_ATTACH).
    /// </summary>
    public class CLS_FileAttach
    {
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

        /// <summary>El adjunto del registro (p_ProgramSec, p_IdSec); null cuando no hay.</summary>
        public CLS_FileAttachInfo GetFileAttach(string p_ProgramSec, int p_IdSec)
        {
            // Lookup by owner always loads the file content; when several rows match, only the
            // first one returned is used.
            return Find("PROGRAMSEC = @Programa AND IDSEC = @IdSec", new Hashtable { { "@Programa", p_ProgramSec }, { "@IdSec", p_IdSec } }, true);
        }

        /// <summary>El adjunto con ese Id, con o sin su contenido; null cuando no existe.</summary>
        public CLS_FileAttachInfo GetFileAttach(int p_Id, bool p_WithData)
        {
            return Find("ID = @Id", new Hashtable { { "@Id", p_Id } }, p_WithData);
        }

        private CLS_FileAttachInfo Find(string p_Where, Hashtable p_Parameters, bool p_WithData)
        {
            // FILEDATA is selected only when requested, so a call without data leaves FileData
            // null instead of loading the bytes.
            var l_Table = SqlHelper.ExecuteDatatable("SELECT ID, PROGRAMSEC, IDSEC, ATTACHDATE, FILENAME, CONTENTTYPE" + (p_WithData ? ", FILEDATA" : "") + " FROM dbFILE_ATTACH WHERE " + p_Where, ConnectionString, p_Parameters);
            if (l_Table.Rows.Count == 0) return null;
            var l_Row = l_Table.Rows[0];
            // A NULL FILEDATA becomes a null array through the as cast. ID, IDSEC and ATTACHDATE
            // must hold values, since Convert throws on DBNull.
            return new CLS_FileAttachInfo
            {
                Id = Convert.ToInt32(l_Row["ID"]),
                ProgramSec = l_Row["PROGRAMSEC"].ToString(),
                IdSec = Convert.ToInt32(l_Row["IDSEC"]),
                AttachDate = Convert.ToDateTime(l_Row["ATTACHDATE"]),
                FileName = l_Row["FILENAME"].ToString(),
                ContentType = l_Row["CONTENTTYPE"].ToString(),
                FileData = p_WithData ? l_Row["FILEDATA"] as byte[] : null
            };
        }

        /// <summary>Guarda el adjunto (alta cuando Id no es positivo); regresa su Id.</summary>
        public int Save(CLS_FileAttachInfo p_File)
        {
            // A null FileData is stored as an empty byte array.
            var l_Parameters = new Hashtable
            {
                { "@Id", p_File.Id },
                { "@Programa", p_File.ProgramSec },
                { "@IdSec", p_File.IdSec },
                { "@Fecha", p_File.AttachDate },
                { "@Archivo", p_File.FileName },
                { "@Tipo", p_File.ContentType },
                { "@Datos", p_File.FileData ?? new byte[0] }
            };
            // An Id above 0 updates that row; if no such row exists, nothing changes and the Id is
            // still returned. An Id of 0 or less inserts a row and takes the new Id from
            // SCOPE_IDENTITY.
            if (p_File.Id > 0)
                SqlHelper.ExecuteNonQuery("UPDATE dbFILE_ATTACH SET PROGRAMSEC = @Programa, IDSEC = @IdSec, ATTACHDATE = @Fecha, FILENAME = @Archivo, CONTENTTYPE = @Tipo, FILEDATA = @Datos WHERE ID = @Id", ConnectionString, l_Parameters);
            else
                p_File.Id = Convert.ToInt32(SqlHelper.ExecuteScalar("INSERT INTO dbFILE_ATTACH (PROGRAMSEC, IDSEC, ATTACHDATE, FILENAME, CONTENTTYPE, FILEDATA) VALUES (@Programa, @IdSec, @Fecha, @Archivo, @Tipo, @Datos); SELECT SCOPE_IDENTITY()", ConnectionString, l_Parameters));
            return p_File.Id;
        }
    }
}
