/*
 * Registers two FlexCel reports in the eBook report catalog and keeps two helper SQL functions
 * defined in the database. Each report method loads the report by its fixed name, or starts a new
 * one when none with a positive Id exists. It then overwrites the report's name, description, type
 * and SQL, attaches two required date questions, and saves only when the report's ActualizarPorChk
 * flag is set. The Calmera report's SQL comes from a resource script with a table name filled in,
 * while the nomina report's SQL is built by the data layer. VerifyDefaultFunctions uses
 * VerifyIfFuncionExist to choose between ALTER and CREATE for each function.
 */
using System;
using System.Collections.Generic;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.GuardataCalmera.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.GuardataCalmera.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.Satelites.GuardataCalmera.Core.BusinessLayer
{
    public class CLS_gMaestraCalmeraBAL
    {
        public const string m_BookDescription = "";
        public const string m_Version = "4.4.6.4";
        public const string m_BookName = "gMaestra";
        /// <summary>
        /// The data-layer object created in the constructor. ConnectionString reads and writes this
        /// field, so it keeps targeting this object even if the gMaestraDAL setter later assigns a
        /// different one.
        /// </summary>
        private CLS_gMaestraCalmeraDAL m_gMaestraDAL;
        /// <summary>
        /// Report name used both to look the report up and to save it; it matches the resource
        /// script name read in GetOrCreateReportInfoCalmera.
        /// </summary>
        public const string ReportInfoCalmera = "scr_InfoImportCalmera";

        public string ConnectionString
        {
            set
            {
                m_gMaestraDAL.ConnectionString = value;
            }
            get
            {
                return m_gMaestraDAL.ConnectionString;
            }
        }

        private CLS_gMaestraCalmeraDAL _gMaestraDAL;
        /// <summary>
        /// Data-layer object that GetOrCreateGetGenericGetNominaExcel uses to build the nomina SQL;
        /// after construction it is the same instance as m_gMaestraDAL.
        /// </summary>
        public CLS_gMaestraCalmeraDAL gMaestraDAL
        {
            get
            {
                return _gMaestraDAL;
            }
            set
            {
                _gMaestraDAL = value;
            }
        }

        /// <summary>
        /// Creates one data-layer object and stores it in both fields, so setting ConnectionString
        /// affects the object gMaestraDAL returns until that property is replaced.
        /// </summary>
        public CLS_gMaestraCalmeraBAL()
        {
            m_gMaestraDAL = new CLS_gMaestraCalmeraDAL();
            gMaestraDAL = m_gMaestraDAL;
        }

        public virtual int GetOrCreateReportInfoCalmera()
        {
            try
            {
                int lintIdReport = 0;

                // inicializa
                CLS_MAESTRA objDonde = new CLS_MAESTRA();
                // Resolves the header table name that replaces the @GeneralConfig@ placeholder in
                // the script.
                string strNombreTabla = objDonde.GetHeaderTableName("TablaCalmera");

                // sustituye campos por alias
                string SCRinSQL = My.Resources.Resources.scr_InfoImportCalmera;
                // Every occurrence of the placeholder is replaced; the rest of the script is used
                // exactly as read from resources.
                SCRinSQL = SCRinSQL.Replace("@GeneralConfig@", strNombreTabla);

                // Crea el SQL para Report
                LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.CLS_ReportBAL objReportBAL = new LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.CLS_ReportBAL();
                LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportInfo lobjReport;
                lobjReport = objReportBAL.GetReport(ReportInfoCalmera);
                // A missing report, or one with a non-positive Id, is replaced by a fresh object,
                // so an existing report is updated in place and a new one is created otherwise.
                if (lobjReport == null || lobjReport.Id <= 0) lobjReport = new LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportInfo();

                lobjReport.Name = ReportInfoCalmera;
                lobjReport.Description = "Reporte información importada calmera";
                lobjReport.ReportType = LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportInfo.eReportType.FlexCel;
                // Name, description, type and SQL are overwritten on every call, so edits to these
                // fields made elsewhere are replaced when this runs.
                lobjReport.SQLStatement = SCRinSQL;

                // Creando Parametros
                List<LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportQuestionInfo> lobjListQuestions = new List<LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportQuestionInfo>();
                LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportQuestionInfo lobjReportQuestion = new LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportQuestionInfo();
                // The filter names must match the parameters used in scr_InfoImportCalmera. Both
                // dates are required.
                lobjReportQuestion.FilterName = "@FHAINI";
                lobjReportQuestion.FilterPrompt = "Fecha Inico";
                lobjReportQuestion.FieldType = "FECHA";
                lobjReportQuestion.Obligatorio = true;
                lobjReportQuestion.CompareOperator = "=";
                lobjListQuestions.Add(lobjReportQuestion);
                LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportQuestionInfo lobjReportQuestion2 = new LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportQuestionInfo();
                lobjReportQuestion2.FilterName = "@FHAFIN";
                lobjReportQuestion2.FilterPrompt = "Fecha Fin";
                lobjReportQuestion2.FieldType = "FECHA";
                lobjReportQuestion2.Obligatorio = true;
                lobjReportQuestion2.CompareOperator = "=";
                lobjListQuestions.Add(lobjReportQuestion2);

                // Guarda en BD
                if (lobjReport.ActualizarPorChk) lintIdReport = objReportBAL.Save(lobjReport, lobjListQuestions);

                // When the loaded report already has a positive Id, that Id wins over Save's
                // return value; for example, a report loaded with Id 12 returns 12 whatever Save
                // returned. Otherwise the result is Save's return value, or 0 when Save did not
                // run.
                if (lobjReport.Id > 0) lintIdReport = lobjReport.Id;

                lobjReport = null;

                return lintIdReport;
            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception whose message is prefixed with the method name;
                // the original exception is not attached as the inner exception, so its type and
                // stack trace are not carried along.
                throw new Exception(string.Format("GetOrCreateReportInfoCalmera: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Report names for the nomina export: Satellite 0 selects the Guardata name, and any other
        /// value selects the AuditaNET one.
        /// </summary>
        public const string GetGenericNomiExcelName_GDT = "Guardata_NomiExcel";
        public const string GetGenericNomiExcelName_AUD = "AuditaNET_NomiExcel";

        /// <summary>
        /// Builds or updates the nomina export report for one satellite, passing the three
        /// FieldNames sets to GetNominaExcel to build the SQL. Unlike the Calmera method it has no
        /// catch, so exceptions reach the caller unchanged.
        /// </summary>
        public int GetOrCreateGetGenericGetNominaExcel(int Satellite, CLS_gMaestraCalmeraInfo.FieldNames FieldsMaestra, CLS_gComprobanteInfo.FieldNames FieldsComprobante, CLS_ReciboInfo.FieldNames FieldsRecibo)
        {
            int lintIdReport = 0;

            // inicializa
            CLS_MAESTRA objDonde = new CLS_MAESTRA();

            // sustituye campos por alias
            string SCRinSQL = gMaestraDAL.GetNominaExcel(Satellite, FieldsMaestra, FieldsComprobante, FieldsRecibo);

            // Crea el SQL para Report
            LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.CLS_ReportBAL objReportBAL = new LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.CLS_ReportBAL();
            // Example: Satellite 0 gives Guardata_NomiExcel with description 'Nomina Excel
            // Guardata', while Satellite 1 or 2 gives AuditaNET_NomiExcel.
            string reportName = Satellite == 0 ? GetGenericNomiExcelName_GDT : GetGenericNomiExcelName_AUD;

            LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportInfo lobjReport;
            lobjReport = objReportBAL.GetReport(reportName);
            if (lobjReport == null || lobjReport.Id <= 0) lobjReport = new LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportInfo();
            lobjReport.Name = reportName;
            lobjReport.Description = string.Format("Nomina Excel {0}", Satellite == 0 ? "Guardata" : "AuditaNET");
            lobjReport.ReportType = LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportInfo.eReportType.FlexCel;
            lobjReport.SQLStatement = SCRinSQL;

            // Creando Parametros
            List<LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportQuestionInfo> lobjParams = new List<LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportQuestionInfo>();

            LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportQuestionInfo lobjReportQuestion = new LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportQuestionInfo();
            // These names must match the date parameters in the SQL built by GetNominaExcel. They
            // differ from the names used by the Calmera report.
            lobjReportQuestion.FilterName = "@FECHA_I";
            lobjReportQuestion.FilterPrompt = "Fecha Inicial";
            lobjReportQuestion.FieldType = "FECHA";
            lobjReportQuestion.CompareOperator = "=";
            lobjReportQuestion.Obligatorio = true;
            lobjParams.Add(lobjReportQuestion);

            LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportQuestionInfo lobjReportQuestion2 = new LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_ReportQuestionInfo();
            lobjReportQuestion2.FilterName = "@FECHA_F";
            lobjReportQuestion2.FilterPrompt = "Fecha Final";
            lobjReportQuestion2.FieldType = "FECHA";
            lobjReportQuestion2.CompareOperator = "=";
            lobjReportQuestion2.Obligatorio = true;
            lobjParams.Add(lobjReportQuestion2);

            // Guarda en BD
            if (lobjReport.ActualizarPorChk) lintIdReport = objReportBAL.Save(lobjReport, lobjParams);

            // Same id rule as the Calmera report: a positive loaded Id is returned, else Save's
            // result, or 0.
            if (lobjReport.Id > 0) lintIdReport = lobjReport.Id;

            return lintIdReport;
        }

        /// <summary>
        /// Defines both helper functions, each in its own ExecuteNonQuery call, because SQL Server
        /// requires CREATE or ALTER FUNCTION to be the only statement in its batch.
        /// </summary>
        public virtual void VerifyDefaultFunctions()
        {
            System.Text.StringBuilder SQL = new System.Text.StringBuilder();

            string functionName = "FN_GETMONTH_NUMNAME";
            // ALTER when an object of this name exists, so the body is refreshed, and CREATE
            // otherwise; the check runs just before each function is sent.
            string mode = VerifyIfFuncionExist(functionName) ? "ALTER" : "CREATE";
            SQL.AppendLine($"{mode} FUNCTION {functionName}(@MM NVARCHAR(20))");
            SQL.AppendLine("RETURNS NVARCHAR(20)");
            SQL.AppendLine("AS");
            SQL.AppendLine("BEGIN");
            // Matches month names case-insensitively through UPPER, and unpadded numbers 1 to 12.
            // For example, 'marzo' and '3' both give '03-Marzo', while '03', NULL or unknown text
            // give '99-INDEFINIDO'.
            SQL.AppendLine("RETURN CASE UPPER(@MM) WHEN 'ENERO' Then '01-Enero' WHEN 'FEBRERO' THEN '02-Febrero' WHEN 'MARZO' THEN '03-Marzo' WHEN 'ABRIL' THEN '04-Abril' \r\n" +
                           "\t\t\t\t\t\t    WHEN 'MAYO' THEN '05-Mayo' WHEN 'JUNIO' THEN '06-Junio' WHEN 'JULIO' THEN '07-Julio' WHEN 'AGOSTO' THEN '08-Agosto' \r\n" +
                           "\t\t\t\t\t\t    WHEN 'SEPTIEMBRE' THEN '09-Septiembre' WHEN 'OCTUBRE' THEN '10-Octubre' WHEN 'NOVIEMBRE' THEN '11-Noviembre' WHEN 'DICIEMBRE' THEN '12-Diciembre'\r\n" +
                           "\t\t\t\t\t\t    WHEN '1' Then '01-Enero' WHEN '2' THEN '02-Febrero' WHEN '3' THEN '03-Marzo' WHEN '4' THEN '04-Abril' \r\n" +
                           "\t\t\t\t\t\t    WHEN '5' THEN '05-Mayo' WHEN '6' THEN '06-Junio' WHEN '7' THEN '07-Julio' WHEN '8' THEN '08-Agosto' \r\n" +
                           "\t\t\t\t\t\t    WHEN '9' THEN '09-Septiembre' WHEN '10' THEN '10-Octubre' WHEN '11' THEN '11-Noviembre' WHEN '12' THEN '12-Diciembre' \r\n" +
                           "\t\t\t\t\t\t    ELSE '99-INDEFINIDO' END");
            SQL.AppendLine("END");

            // Runs on the database named by ConnectionString, so that must be set before calling.
            SqlHelper.ExecuteNonQuery(SQL.ToString(), ConnectionString);

            // A fresh builder keeps the first function's text out of the second batch.
            SQL = new System.Text.StringBuilder();

            functionName = "FN_GETVALUECONVERTED";
            mode = VerifyIfFuncionExist(functionName) ? "ALTER" : "CREATE";
            SQL.AppendLine($"{mode} FUNCTION {functionName}(@ORIGEN NVARCHAR(20), @TIPO NVARCHAR(20), @MONEDA NVARCHAR(10), @TIPOCAMBIO FLOAT, @VALOR FLOAT )");
            SQL.AppendLine("RETURNS FLOAT");
            SQL.AppendLine("AS");
            SQL.AppendLine("BEGIN");
            // The value, with NULL read as 0, is negated for supplier income, client expenses and
            // payroll receipt expenses. It is then multiplied by the exchange rate when the rate
            // is positive and the currency is neither MXN nor PESOS. Example: Clientes, Egreso,
            // USD, rate 17.5, value 100 gives -1750, and Proveedores, Ingreso, MXN, rate 17, value
            // 50 gives -50. A NULL currency fails NOT IN, so no rate is applied.
            SQL.AppendLine("    RETURN ISNULL(@VALOR, 0) * CASE WHEN (@ORIGEN = 'Proveedores' AND @TIPO = 'Ingreso') OR \r\n" +
                           "                                                                     (@ORIGEN = 'Clientes' AND @TIPO = 'Egreso') OR \r\n" +
                           "                                                                     (@ORIGEN = 'Recibos de Nómina' AND @TIPO = 'Egreso') \r\n" +
                           "                                                                     THEN (-1) ELSE 1 END\r\n" +
                           "                                                         * CASE WHEN ISNULL(@TIPOCAMBIO, 0) > 0 AND @MONEDA NOT IN ('MXN', 'PESOS') \r\n" +
                           "                                                                     THEN @TIPOCAMBIO ELSE 1 END ");
            SQL.AppendLine("END");

            SqlHelper.ExecuteNonQuery(SQL.ToString(), ConnectionString);
        }

        /// <summary>
        /// Returns whether sysobjects holds any object with the given name, of any type, by
        /// selecting 1 or 0 and converting that result to bool.
        /// </summary>
        private bool VerifyIfFuncionExist(string FunctionName)
        {
            try
            {
                System.Text.StringBuilder lSQL = new System.Text.StringBuilder();
                // Single quotes are doubled so the name stays one string literal, and null is
                // treated as an empty name.
                lSQL.AppendLine("IF EXISTS (SELECT * FROM sysobjects WHERE name='" + (FunctionName ?? string.Empty).Replace("'", "''") + "') BEGIN");
                lSQL.AppendLine("SELECT 1");
                lSQL.AppendLine("END");
                lSQL.AppendLine("ELSE BEGIN");
                lSQL.AppendLine("SELECT 0");
                lSQL.AppendLine("END");
                return Convert.ToBoolean(SqlHelper.ExecuteScalar(lSQL.ToString(), this.ConnectionString));
            }
            catch (Exception ex)
            {
                // Only the message is kept; the original exception type and stack trace are not
                // passed on.
                throw new Exception(ex.Message);
            }
        }
    }
}
