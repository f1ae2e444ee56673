/*
 * Loads and saves stored reports in dbCONF_REPORTES, their filter questions in
 * dbCONF_REPORTES_PREG, and their layout file. The layout lives in dbFILE_ATTACH under program
 * name dbCONF_REPORTES and the report's Id. GetReports lists names and loads each one through
 * GetReport. GetRPTFilePath writes the layout to disk through CLS_FileAttach, using the same
 * connection string. Save writes the report first so a new one has its Id, then replaces all its
 * questions, numbering ORDEN from 1 in list order, the order GetQuestions reads back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer
{
    /// <summary>
    /// Reportes guardados (dbCONF_REPORTES) y sus preguntas (dbCONF_REPORTES_PREG).
    /// </summary>
    public class CLS_ReportBAL
    {
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

        /// <summary>El reporte con ese nombre; null cuando no existe.</summary>
        public CLS_ReportInfo GetReport(string p_Name)
        {
            var l_Table = SqlHelper.ExecuteDatatable("SELECT * FROM dbCONF_REPORTES WHERE NOMBRE = @Nombre", ConnectionString, new Hashtable { { "@Nombre", p_Name } });
            // When several rows share the name, only the first one is used.
            if (l_Table.Rows.Count == 0) return null;
            // TIPO is cast straight to eReportType, so a number outside the enum still passes
            // through as that number.
            DataRow l_Row = l_Table.Rows[0];
            return new CLS_ReportInfo
            {
                Id = Convert.ToInt32(l_Row["ID"]),
                Name = l_Row["NOMBRE"].ToString(),
                Description = l_Row["DESCRIPCION"].ToString(),
                ReportType = (CLS_ReportInfo.eReportType)Convert.ToInt32(l_Row["TIPO"]),
                SQLStatement = l_Row["SQLSTATEMENT"].ToString(),
                ActualizarPorChk = Convert.ToBoolean(l_Row["ACTUALIZARPORCHK"])
            };
        }

        /// <summary>Los reportes del programa y los comunes a todos los programas, por nombre.</summary>
        public List<CLS_ReportInfo> GetReports(string p_ProgramName)
        {
            var l_Result = new List<CLS_ReportInfo>();
            // Reports with no PROGRAMA are common to all programs. Names come back sorted, and
            // each one is loaded by a separate GetReport call, so two reports with the same name
            // both return the first row.
            foreach (DataRow l_Row in SqlHelper.ExecuteDatatable("SELECT NOMBRE FROM dbCONF_REPORTES WHERE PROGRAMA IS NULL OR PROGRAMA = @Programa ORDER BY NOMBRE", ConnectionString, new Hashtable { { "@Programa", p_ProgramName } }).Rows)
                l_Result.Add(GetReport(l_Row[0].ToString()));
            return l_Result;
        }

        /// <summary>Las preguntas del reporte, en su orden.</summary>
        public List<CLS_ReportQuestionInfo> GetQuestions(int p_ReportId)
        {
            var l_Result = new List<CLS_ReportQuestionInfo>();
            // Questions are read in ORDEN order, the numbering that Save writes.
            foreach (DataRow l_Row in SqlHelper.ExecuteDatatable("SELECT * FROM dbCONF_REPORTES_PREG WHERE ID_REPORTE = @Id ORDER BY ORDEN", ConnectionString, new Hashtable { { "@Id", p_ReportId } }).Rows)
                l_Result.Add(new CLS_ReportQuestionInfo
                {
                    FilterName = l_Row["FILTERNAME"].ToString(),
                    FilterPrompt = l_Row["FILTERPROMPT"].ToString(),
                    FieldType = l_Row["FIELDTYPE"].ToString(),
                    CompareOperator = l_Row["COMPAREOPERATOR"].ToString(),
                    Obligatorio = Convert.ToBoolean(l_Row["OBLIGATORIO"]),
                    HelpId = Convert.ToInt32(l_Row["HELPID"])
                });
            return l_Result;
        }

        /// <summary>
        /// Escribe en la carpeta el formato (.rpt) adjunto al reporte y regresa su ruta; null cuando
        /// el reporte no tiene formato.
        /// </summary>
        public string GetRPTFilePath(string p_Folder, int p_ReportId)
        {
            // The layout is looked up as an attachment of program dbCONF_REPORTES whose IdSec
            // equals the report Id, on this object's connection.
            var l_Layout = new CLS_FileAttach { ConnectionString = ConnectionString }.GetFileAttach("dbCONF_REPORTES", p_ReportId);
            if (l_Layout == null) return null;
            // Creates the folder when it is missing and does nothing when it already exists.
            Directory.CreateDirectory(p_Folder);
            string l_Path = Path.Combine(p_Folder, l_Layout.FileName);
            // An existing file with the same name is overwritten; an attachment with no stored
            // data produces an empty file.
            File.WriteAllBytes(l_Path, l_Layout.FileData ?? new byte[0]);
            return l_Path;
        }

        /// <summary>
        /// Guarda el reporte (alta cuando Id no es positivo) y reemplaza sus preguntas; regresa su Id.
        /// </summary>
        public int Save(CLS_ReportInfo p_Report, List<CLS_ReportQuestionInfo> p_Questions)
        {
            var l_Parameters = new Hashtable
            {
                { "@Id", p_Report.Id },
                { "@Nombre", p_Report.Name },
                { "@Descripcion", p_Report.Description },
                { "@Tipo", (int)p_Report.ReportType },
                { "@SQL", p_Report.SQLStatement },
                { "@ActualizarPorChk", p_Report.ActualizarPorChk }
            };
            // An Id above 0 updates that row. Otherwise the report is inserted, and its new Id is
            // stored in p_Report before the questions are written, since they reference it.
            if (p_Report.Id > 0)
                SqlHelper.ExecuteNonQuery("UPDATE dbCONF_REPORTES SET NOMBRE = @Nombre, DESCRIPCION = @Descripcion, TIPO = @Tipo, SQLSTATEMENT = @SQL, ACTUALIZARPORCHK = @ActualizarPorChk WHERE ID = @Id", ConnectionString, l_Parameters);
            else
                p_Report.Id = Convert.ToInt32(SqlHelper.ExecuteScalar("INSERT INTO dbCONF_REPORTES (NOMBRE, DESCRIPCION, TIPO, SQLSTATEMENT, ACTUALIZARPORCHK) VALUES (@Nombre, @Descripcion, @Tipo, @SQL, @ActualizarPorChk); SELECT SCOPE_IDENTITY()", ConnectionString, l_Parameters));

            // All questions are deleted first, so the list passed in replaces them completely; a
            // null list leaves the report with none.
            SqlHelper.ExecuteNonQuery("DELETE FROM dbCONF_REPORTES_PREG WHERE ID_REPORTE = @Id", ConnectionString, new Hashtable { { "@Id", p_Report.Id } });
            // A null list counts as empty, so p_Questions is indexed only when it holds items.
            for (int l_Orden = 0; l_Orden < (p_Questions ?? new List<CLS_ReportQuestionInfo>()).Count; l_Orden++)
            {
                var l_Question = p_Questions[l_Orden];
                // ORDEN is the list position plus one, so the first question gets 1.
                SqlHelper.ExecuteNonQuery("INSERT INTO dbCONF_REPORTES_PREG (ID_REPORTE, ORDEN, FILTERNAME, FILTERPROMPT, FIELDTYPE, COMPAREOPERATOR, OBLIGATORIO, HELPID) VALUES (@Id, @Orden, @Nombre, @Prompt, @Tipo, @Operador, @Obligatorio, @Ayuda)", ConnectionString, new Hashtable
                {
                    { "@Id", p_Report.Id },
                    { "@Orden", l_Orden + 1 },
                    { "@Nombre", l_Question.FilterName },
                    { "@Prompt", l_Question.FilterPrompt },
                    { "@Tipo", l_Question.FieldType },
                    { "@Operador", l_Question.CompareOperator },
                    { "@Obligatorio", l_Question.Obligatorio },
                    { "@Ayuda", l_Question.HelpId }
                });
            }
            return p_Report.Id;
        }
    }
}
