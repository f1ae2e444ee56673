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
            var l_Table = SqlHelper.ExecuteDatatable("SELECT * FROM dbFILE_ATTACH WHERE PROGRAMSEC = @Programa AND IDSEC = @IdSec", ConnectionString, new Hashtable { { "@Programa", p_ProgramSec }, { "@IdSec", p_IdSec } });
            if (l_Table.Rows.Count == 0) return null;
            var l_Row = l_Table.Rows[0];
            return new CLS_FileAttachInfo
            {
                Id = Convert.ToInt32(l_Row["ID"]),
                ProgramSec = l_Row["PROGRAMSEC"].ToString(),
                IdSec = Convert.ToInt32(l_Row["IDSEC"]),
                AttachDate = Convert.ToDateTime(l_Row["ATTACHDATE"]),
                FileName = l_Row["FILENAME"].ToString(),
                FileData = l_Row["FILEDATA"] as byte[]
            };
        }

        /// <summary>Guarda el adjunto (alta cuando Id no es positivo); regresa su Id.</summary>
        public int Save(CLS_FileAttachInfo p_File)
        {
            var l_Parameters = new Hashtable
            {
                { "@Id", p_File.Id },
                { "@Programa", p_File.ProgramSec },
                { "@IdSec", p_File.IdSec },
                { "@Fecha", p_File.AttachDate },
                { "@Archivo", p_File.FileName },
                { "@Datos", p_File.FileData ?? new byte[0] }
            };
            if (p_File.Id > 0)
                SqlHelper.ExecuteNonQuery("UPDATE dbFILE_ATTACH SET PROGRAMSEC = @Programa, IDSEC = @IdSec, ATTACHDATE = @Fecha, FILENAME = @Archivo, FILEDATA = @Datos WHERE ID = @Id", ConnectionString, l_Parameters);
            else
                p_File.Id = Convert.ToInt32(SqlHelper.ExecuteScalar("INSERT INTO dbFILE_ATTACH (PROGRAMSEC, IDSEC, ATTACHDATE, FILENAME, FILEDATA) VALUES (@Programa, @IdSec, @Fecha, @Archivo, @Datos); SELECT SCOPE_IDENTITY()", ConnectionString, l_Parameters));
            return p_File.Id;
        }
    }
}
