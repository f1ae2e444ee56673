/*
 * Installs the stored procedures that the audit reports call, and registers report definitions,
 * their prompts and some layout files in a report catalog. Installers read a CREATE script from
 * embedded resources and put in physical table names from CLS_MAESTRA. They switch the script to
 * ALTER when verifyIfStoredExists finds the name. Report methods look a report up by name,
 * overwrite its SQL and prompts, and save only when ActualizarPorChk is set; some also attach a
 * layout keyed by the report id. The only shared state is the connection string used by the
 * installers. CreateProductsCube calls getOrCreateReportProducts, which calls
 * GetOrCreateReportHelp, so one call can register all three.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.Satelites.AuditaNETCoreCalmera.Core.BusinessLayer
{
    /// <summary>
    /// Keeps no report state between calls. Each report method builds its own helper objects and
    /// discards them. Only the installers and verifyIfStoredExists read ConnectionString; report
    /// registration goes through CLS_ReportBAL and CLS_FileAttach, which are never given it here.
    /// </summary>
    public class CLS_Reports_BAL
    {
        /// <summary>
        /// Reads the system connection string from the global configuration once, when the object
        /// is built. The property has a public setter, so a caller can point the installers at
        /// another database before calling them. Report registration does not use this value.
        /// </summary>
        public CLS_Reports_BAL()
        {
            ConnectionString = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
        }
        /// <summary>
        /// Passed as is to verifyIfStoredExists, SqlHelper.ExecuteNonQuery and the direct
        /// SqlCommand in the advanced-search installers. Nothing here checks it, so an empty or
        /// wrong value shows up only when the first of those calls runs.
        /// </summary>
        public String ConnectionString { get; set; }

        /// <summary>
        /// Checked by VerifyTruncateTableSP before it installs the usp_TruncateTable resource.
        /// Because it is public, other code can refer to the procedure by the same constant instead
        /// of repeating the literal.
        /// </summary>
        public const string TruncateTableSpName = "usp_TruncateTable";
        /// <summary>
        /// Catalog name under which GetOrCreateUpdatePaymentId stores the payment-id correction
        /// report. As a public constant, it lets callers look that report up by the exact name it
        /// was saved with.
        /// </summary>
        public const string UpdatePaymentIdReportName= "AuditaNet_ActualizarIdPago";
        /// <summary>
        /// Catalog name used by GetOrCreateResumenMensualCancelados. Most other report methods use
        /// inline string literals for their names instead.
        /// </summary>
        public const string ResumenMensualCanceladosReportName = "AuditaNET_ResumenMensualCancelados";
        /// <summary>
        /// Name checked by VerifyBusquedaAvanzadaCalmeraSP. When it is not found, that method runs
        /// the SP_CreaTabla script before it creates the procedure, so this name also decides
        /// whether the table script runs.
        /// </summary>
        public const string BusquedaAvanzadaCALMERA = "usp_RPT_BUSQUEDAAVANZADATRISA";
        /// <summary>
        /// Name checked by VerifyBusquedaAvanzadaCalmeraGuardataSP. It plays the same role as the
        /// constant above, and its absence triggers the SP_CreaTablaG table script.
        /// </summary>
        public const string BusquedaAvanzadaTRISAGUARDATA = "usp_RPT_BUSQUEDAAVANZADATRISAGUARDATA";
        public const string BusquedaAvanzadaComprobantesImportados = "BusquedaAvanzadaComprobantesImportados";
        /// <summary>
        /// Returns true when any object in sysobjects has this name, whatever its type. The query
        /// answers 1 or 0, which Convert.ToBoolean maps to true or false.
        /// </summary>
        private bool verifyIfStoredExists(String StoredName)
        {
            try
            {
                // The six appended lines form one IF/ELSE batch that returns a single row and
                // column, 1 or 0, in both branches. ExecuteScalar therefore never receives an
                // empty result, and Convert.ToBoolean never gets null from it.
                StringBuilder SQL = new StringBuilder();
                // The name comparison runs in SQL Server, so whether a name in different casing
                // matches depends on the database collation. For example, the upper-case
                // SP_BULKINSERTTOTABLES finds a mixed-case procedure only under a case-insensitive
                // collation.
                SQL.AppendLine("IF EXISTS (SELECT * FROM sysobjects WHERE name=@StoredName) BEGIN");
                SQL.AppendLine("SELECT 1");
                SQL.AppendLine("END");
                SQL.AppendLine("ELSE BEGIN");
                SQL.AppendLine("SELECT 0");
                SQL.AppendLine("END");
                // A new connection is opened for each check and is disposed when the block ends,
                // even if ExecuteScalar throws. VerifyDefaultProcedures makes eleven such checks,
                // and each one is a separate open and round trip.
                using (SqlConnection DbConnection = new SqlConnection(this.ConnectionString))
                {
                    // The name goes in as a bound parameter. Quotes or brackets in it are compared
                    // as ordinary characters and do not become part of the SQL text.
                    SqlCommand dbCommand = new SqlCommand(SQL.ToString(), DbConnection);
                    // A null name is sent as DBNull, so the lookup matches nothing and the result
                    // is false.
                    dbCommand.Parameters.AddWithValue("@StoredName", (object)StoredName ?? DBNull.Value);
                    DbConnection.Open();
                    return Convert.ToBoolean(dbCommand.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept. The inner exception and the SQL error details are not
                // passed on.
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Installs or updates every stored procedure the reports below depend on. Each script is
        /// stored as a CREATE PROCEDURE resource. When the procedure already exists, the keyword is
        /// swapped to ALTER, so the call can be repeated at every start-up without a "name already
        /// exists" error.
        /// </summary>
        public void VerifyDefaultProcedures()
        {
            // Physical table names are looked up by logical name here and put into the scripts.
            // The same script text then works against whatever table names this installation uses.
            CLS_MAESTRA lkptb = new CLS_MAESTRA();
            // All table names are resolved before the first script runs. If a lookup throws, the
            // method stops before any procedure is created or altered.
            string ComprobanteENC = lkptb.GetHeaderTableName("gComprobanteSATENC");
            string ComprobanteDET = lkptb.GetDetailTableName("gComprobanteSATENC");
            string PagoDocRel = lkptb.GetHeaderTableName("ComplementosPagosDoctoRelacionadoSAT");
            string PagoPago = lkptb.GetHeaderTableName("ComplementosPagosPagoSAT");
            string gMaestraSAT = lkptb.GetHeaderTableName("gMaestraSAT");
            string MaestraSAP = lkptb.GetHeaderTableName("MaestraSAP");
            string MaestraB2B = lkptb.GetHeaderTableName("MaestraB2B");
            string eFactQRCode = lkptb.GetHeaderTableName("eFact_QRCode");

            string ComercioExt = lkptb.GetHeaderTableName("ComercioExteriorSAT");
            string ComercioMer = lkptb.GetHeaderTableName("ComercioExteriorMercanciaSAT");
            string ImpRet = lkptb.GetHeaderTableName("Aud_ImpuestosRetenciones");
            string gMaestra = lkptb.GetHeaderTableName("gMaestra");

            // One variable holds every script in turn. Each block assigns it again from a resource
            // before any Replace, so no text carries over from the previous procedure.
            string sScriptp = "";

            // The existence check must use the exact procedure name declared inside the resource
            // script. If the two differ, an existing procedure gets CREATE again and the call
            // fails.
            sScriptp = global::AuditaNETCoreCalmera.Properties.Resources.SP_get_Company_Info;
            // String.Replace is ordinal and case sensitive. The script must contain "CREATE
            // PROCEDURE" in exactly this spelling and spacing, or the swap does nothing and an
            // existing procedure makes the CREATE fail.
            if (verifyIfStoredExists("usp_AUDITANET_GET_COMPANY_INFO"))
                sScriptp = sScriptp.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
            // The script text is passed whole, and this method does no splitting on GO. SQL Server
            // requires CREATE or ALTER PROCEDURE to begin its batch, so each resource has to hold
            // one procedure and nothing before it that needs a batch of its own.
            SqlHelper.ExecuteNonQuery(sScriptp, this.ConnectionString);

            // The installs run one after another, with no transaction and no catch. If one script
            // fails, the procedures installed before it stay as they are, and the ones after it
            // are not attempted.
            sScriptp = global::AuditaNETCoreCalmera.Properties.Resources.SP_AUD_GETIMPUESTOSXCOMPROBANTE;
            if (verifyIfStoredExists("SP_AUD_GETIMPUESTOSXCOMPROBANTE"))
                sScriptp = sScriptp.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
            SqlHelper.ExecuteNonQuery(sScriptp, this.ConnectionString);

            sScriptp = global::AuditaNETCoreCalmera.Properties.Resources.RPT_USP_GetReciboNomina;
            if (verifyIfStoredExists("RPT_USP_GetReciboAuditaNET"))
                sScriptp = sScriptp.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
            SqlHelper.ExecuteNonQuery(sScriptp, this.ConnectionString);

            // Like the scripts just above and the one just below, this one gets no table-name
            // substitution. Only the CREATE to ALTER swap can change its text.
            sScriptp = global::AuditaNETCoreCalmera.Properties.Resources.RPT_USP_GetPercepcionesAuditaNET;
            if (verifyIfStoredExists("RPT_USP_GetPercepcionesAuditaNET"))
                sScriptp = sScriptp.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
            SqlHelper.ExecuteNonQuery(sScriptp, this.ConnectionString);

            sScriptp = global::AuditaNETCoreCalmera.Properties.Resources.RPT_USP_GetDeduccionesAuditaNET;
            if (verifyIfStoredExists("RPT_USP_GetDeduccionesAuditaNET"))
                sScriptp = sScriptp.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
            SqlHelper.ExecuteNonQuery(sScriptp, this.ConnectionString);

            // The placeholder dbQRCode in the script is replaced with the real table name before
            // the CREATE or ALTER decision. The name swap happens whether or not the procedure
            // exists.
            sScriptp = global::AuditaNETCoreCalmera.Properties.Resources.SP_GetQRCode.Replace("dbQRCode", eFactQRCode);
            // If the eFact_QRCode lookup returned null or an empty string, the Replace above
            // removed every dbQRCode token instead of failing. That reduced text is what gets
            // installed.
            if (verifyIfStoredExists("RPT_USP_GetQRCode"))
                sScriptp = sScriptp.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
            SqlHelper.ExecuteNonQuery(sScriptp, this.ConnectionString);


            // Three placeholders are replaced one after another. Each replacement is a plain
            // substring match, so any other text in the script that contains the same token is
            // rewritten too.
            sScriptp = global::AuditaNETCoreCalmera.Properties.Resources.usp_RPT_GET_PAGOSSAT.Replace("PAGDOCRELSAT", PagoDocRel);
            // Each later Replace also scans the table names put in by earlier ones. If PagoDocRel
            // resolved to a name containing PAGPAGSAT, that part would be rewritten here too.
            sScriptp = sScriptp.Replace("PAGPAGSAT", PagoPago);
            // In this script the token is the lower-case gMaestraSAT. Example: with gMaestraSAT
            // mapped to T_MSAT, "FROM gMaestraSAT m" becomes "FROM T_MSAT m". An upper-case
            // GMAESTRASAT in the same script would be left untouched.
            sScriptp = sScriptp.Replace("gMaestraSAT", gMaestraSAT);
            if (verifyIfStoredExists("usp_RPT_GET_PAGOSSAT"))
                sScriptp = sScriptp.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
            SqlHelper.ExecuteNonQuery(sScriptp, this.ConnectionString);

            // The two payment-table tokens are filled from the same lookups as the previous
            // script. Both procedures therefore point at the same physical payment tables.
            sScriptp = global::AuditaNETCoreCalmera.Properties.Resources.usp_RPT_GET_FACTURABYPAGOSSAT.Replace("PAGDOCRELSAT", PagoDocRel);
            sScriptp = sScriptp.Replace("PAGPAGSAT", PagoPago);
            // This script writes the master-table token in upper case (GMAESTRASAT). The previous
            // script uses gMaestraSAT. Because Replace is case sensitive, each must keep the
            // casing its own resource uses.
            sScriptp = sScriptp.Replace("GMAESTRASAT", gMaestraSAT);
            if (verifyIfStoredExists("usp_RPT_GET_FACTURABYPAGOSSAT"))
                sScriptp = sScriptp.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
            SqlHelper.ExecuteNonQuery(sScriptp, this.ConnectionString);

            // dbCOMEXT and dbMERC are replaced separately. Neither token contains the other, so
            // their order does not matter.
            sScriptp = global::AuditaNETCoreCalmera.Properties.Resources.usp_RPT_GET_COMERCIOEXTERIORSAT.Replace("dbCOMEXT", ComercioExt);
            sScriptp = sScriptp.Replace("dbMERC", ComercioMer);
            if (verifyIfStoredExists("usp_RPT_GET_COMERCIOEXTERIORSAT"))
                sScriptp = sScriptp.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
            SqlHelper.ExecuteNonQuery(sScriptp, this.ConnectionString);

            // Only the token Aud_IR is rewritten, with the physical name of the logical table
            // Aud_ImpuestosRetenciones. Because this is a plain substring match, it also changes
            // Aud_IR inside any longer identifier in the script.
            sScriptp = global::AuditaNETCoreCalmera.Properties.Resources.usp_RPT_AuditanetRetenciones.Replace("Aud_IR", ImpRet);
            if (verifyIfStoredExists("usp_RPT_AuditanetRetenciones"))
                sScriptp = sScriptp.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
            SqlHelper.ExecuteNonQuery(sScriptp, this.ConnectionString);

            // This script has no placeholders. Apart from the CREATE to ALTER swap, it is
            // installed exactly as stored.
            sScriptp = global::AuditaNETCoreCalmera.Properties.Resources.SP_BulkInsertToTables;
            // The name checked here is all upper case. Whether it matches the installed procedure
            // depends on the database collation, as described for verifyIfStoredExists.
            if (verifyIfStoredExists("SP_BULKINSERTTOTABLES"))
                sScriptp = sScriptp.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
            SqlHelper.ExecuteNonQuery(sScriptp, this.ConnectionString);
        }

        #region Reportes del cliente
        /// <summary>
        /// Get-or-create pattern shared by every report method below. The report is looked up by
        /// name. A missing report, or one with a non-positive Id, starts from a new CLS_ReportInfo.
        /// Name, SQL and prompts are overwritten every time, but they are stored only when
        /// ActualizarPorChk is set.
        /// </summary>
        public int getOrCreateReportVentasCliente8020()
        {
            // This is the value returned when the report is not found and nothing is saved,
            // because both later assignments to result are conditional.
            int result = 0;
            // The parameter names in this EXEC text must match the FilterName values below. Each
            // prompt's answer is bound to the parameter with the same name.
            string sql = "EXEC [DBO].[usp_AUDITANET_GET_VENTAS_POR_CLIENTE] " +
                "@FechaInicial = @FechaInicial," +
                "@FechaFinal = @FechaFinal";
            // After concatenation, the stored statement reads "EXEC
            // [DBO].[usp_AUDITANET_GET_VENTAS_POR_CLIENTE] @FechaInicial =
            // @FechaInicial,@FechaFinal = @FechaFinal". T-SQL accepts the comma with no space
            // after it.
            CLS_ReportBAL bal = new CLS_ReportBAL();
            // GetReport is called with this exact string, so a changed name no longer finds the
            // existing report. Nothing in this method removes the old entry.
            String ReportName = "GetVentasCliente80-20";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            // A null result and a non-positive Id both count as not found. The new CLS_ReportInfo
            // carries that class's default ActualizarPorChk, and that default alone decides
            // whether a report registered for the first time is saved.
            if (infoReport is null || infoReport.Id <= 0)
            {
                infoReport = new CLS_ReportInfo();
            }
            // Name, description, type and SQL are set on a fetched object too. Any saved copy is
            // therefore built from the text here, not from what was stored before.
            infoReport.Name = ReportName;
            infoReport.Description = "Formato de impresion";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = sql;
            // A fresh prompt list is built on every call and handed to Save together with the
            // report. The stored prompts are not read back or merged here.
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            // Prompts are added in the order they should be asked. FECHA prompts carry the
            // comparison used for the range. Here >= marks the start and <= the end, so both
            // bounds are included.
            infoCriteria.FilterName = "@FechaInicial";
            infoCriteria.FilterPrompt = "Fecha de Inicio";
            infoCriteria.FieldType = "FECHA";
            infoCriteria.CompareOperator = ">=";
            // Both dates are required, so the prompt dialog cannot leave either end of the range
            // empty.
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);
            // The second prompt needs its own instance. Reusing the first object would add the
            // same reference twice, and the second set of values would overwrite the first.
            CLS_ReportQuestionInfo infoCriteria2 = new CLS_ReportQuestionInfo();
            infoCriteria2.FilterName = "@FechaFinal";
            infoCriteria2.FilterPrompt = "Fecha Final";
            infoCriteria2.FieldType = "FECHA";
            infoCriteria2.CompareOperator = "<=";
            infoCriteria2.Obligatorio = true;
            infQuestions.Add(infoCriteria2);
            // When ActualizarPorChk is false, nothing is saved and the stored definition is left
            // as it is.
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            // An existing Id takes priority over the return value of Save. Either way the caller
            // receives the report's key, or 0 when the report neither exists nor was saved.
            if (infoReport.Id > 0)
            {
                // Example: if the report was found with Id 57, the method returns 57 whatever Save
                // returned. For a new report whose Id is still 0 after saving, the value Save
                // returned, for example 12, is what the caller gets.
                result = infoReport.Id;
            }
            // The layout file is attached to the report through the pair ("dbCONF_REPORTES",
            // report id). It is rewritten only under the same flag that allows saving the report
            // definition.
            if (infoReport.ActualizarPorChk)
            {
                // The layout is touched only inside this block, so a run with ActualizarPorChk
                // false leaves both the report and its layout as stored. The resource value goes
                // into FileData with no conversion, unlike CreateProductsCube, which UTF-8 encodes
                // its layout string first.
                var rpt = global::AuditaNETCoreCalmera.Properties.Resources.Ventas_Cliente_80_20;
                CLS_FileAttach objLayout = new CLS_FileAttach();
                // Uses the existing attachment row if there is one, so repeated runs update a
                // single layout per report instead of adding duplicates.
                var objLayoutInfo = objLayout.GetFileAttach("dbCONF_REPORTES", result);
                // When result is 0, the lookup key is ("dbCONF_REPORTES", 0), which every report
                // that was neither found nor given an id also shares. An existing row with that
                // key would be picked up and refilled here.
                if (objLayoutInfo is null || objLayoutInfo.Id <= 0)
                    objLayoutInfo = new CLS_FileAttachInfo
                    {
                        ProgramSec = "dbCONF_REPORTES",
                        IdSec = result,
                    };
                // These keys are set again even on a fetched row. That keeps the attachment tied
                // to the current report id when a new row was created with result 0.
                objLayoutInfo.ProgramSec = "dbCONF_REPORTES";
                objLayoutInfo.IdSec = result;
                // AttachDate is reset on every refresh, so it records the last reinstall, not the
                // first one.
                objLayoutInfo.AttachDate = DateTime.Now;
                // The stored file name can differ from the resource name. The resource here is
                // Ventas_Cliente_80_20, and the file is saved under that name with a .rpt
                // extension.
                objLayoutInfo.FileName = "Ventas_Cliente_80_20.rpt";
                // The whole layout is replaced on every refresh. It is not compared with the
                // stored copy first.
                objLayoutInfo.FileData = rpt;
                objLayout.Save(objLayoutInfo);
            }
            return result;
        }
        /// <summary>
        /// Follows the same steps as getOrCreateReportVentasCliente8020 against the
        /// purchases-by-supplier procedure, with its own catalog name and layout resource.
        /// </summary>
        public int getOrCreateReportComprasProveedor8020()
        {
            int result = 0;
            string sql = "EXEC [DBO].[usp_AUDITANET_GET_COMPRAS_POR_PROVEEDOR] " +
                "@FechaInicial = @FechaInicial," +
                "@FechaFinal = @FechaFinal";
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "GetComprasProveedor80-20";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
            {
                infoReport = new CLS_ReportInfo();
            }
            infoReport.Name = ReportName;
            infoReport.Description = "Formato de impresion";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = sql;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@FechaInicial";
            infoCriteria.FilterPrompt = "Fecha de Inicio";
            infoCriteria.FieldType = "FECHA";
            infoCriteria.CompareOperator = ">=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);
            CLS_ReportQuestionInfo infoCriteria2 = new CLS_ReportQuestionInfo();
            infoCriteria2.FilterName = "@FechaFinal";
            infoCriteria2.FilterPrompt = "Fecha Final";
            infoCriteria2.FieldType = "FECHA";
            infoCriteria2.CompareOperator = "<=";
            infoCriteria2.Obligatorio = true;
            infQuestions.Add(infoCriteria2);
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
            {
                result = infoReport.Id;
            }
            if (infoReport.ActualizarPorChk)
            {
                // This is the layout resource for this report. Its stored name,
                // Compras_Proveedores_80_20.rpt, is the resource name with the extension added.
                var rpt = global::AuditaNETCoreCalmera.Properties.Resources.Compras_Proveedores_80_20;
                CLS_FileAttach objLayout = new CLS_FileAttach();
                var objLayoutInfo = objLayout.GetFileAttach("dbCONF_REPORTES", result);
                if (objLayoutInfo is null || objLayoutInfo.Id <= 0)
                    objLayoutInfo = new CLS_FileAttachInfo
                    {
                        ProgramSec = "dbCONF_REPORTES",
                        IdSec = result,
                    };
                objLayoutInfo.ProgramSec = "dbCONF_REPORTES";
                objLayoutInfo.IdSec = result;
                objLayoutInfo.AttachDate = DateTime.Now;
                objLayoutInfo.FileName = "Compras_Proveedores_80_20.rpt";
                objLayoutInfo.FileData = rpt;
                objLayout.Save(objLayoutInfo);
            }
            return result;
        }
        /// <summary>
        /// Registers the yearly sales report. Unlike the date-range reports it has a single numeric
        /// prompt, and its layout comes from the Ventas_Totales03 resource.
        /// </summary>
        public int getOrCreateReportVentasTotales()
        {
            int result = 0;
            // One mandatory NUMERO prompt, @ANIO, feeds the procedure's year argument with an
            // equality match.
            string sql = "EXEC [DBO].[usp_AUDITANET_GET_VENTAS_TOTALES] " +
                "@ANIO = @ANIO";
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "GetVentasAnual";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();
            infoReport.Name = ReportName;
            infoReport.Description = "Formato de impresion";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = sql;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            // The same @ANIO spelling appears on both sides of the EXEC text. The left side is the
            // procedure's parameter, and the right side is the value this prompt supplies.
            infoCriteria.FilterName = "@ANIO";
            infoCriteria.FilterPrompt = "Año";
            infoCriteria.FieldType = "NUMERO";
            infoCriteria.CompareOperator = "=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
            {
                result = infoReport.Id;
            }
            if (infoReport.ActualizarPorChk)
            {
                // The layout resource name carries a suffix (03), while the stored file name does
                // not. Consumers see only Ventas_Totales.rpt.
                var rpt = global::AuditaNETCoreCalmera.Properties.Resources.Ventas_Totales03;
                CLS_FileAttach objLayout = new CLS_FileAttach();
                var objLayoutInfo = objLayout.GetFileAttach("dbCONF_REPORTES", result);
                if (objLayoutInfo is null || objLayoutInfo.Id <= 0)
                    objLayoutInfo = new CLS_FileAttachInfo
                    {
                        ProgramSec = "dbCONF_REPORTES",
                        IdSec = result,
                    };
                objLayoutInfo.ProgramSec = "dbCONF_REPORTES";
                objLayoutInfo.IdSec = result;
                objLayoutInfo.AttachDate = DateTime.Now;
                objLayoutInfo.FileName = "Ventas_Totales.rpt";
                objLayoutInfo.FileData = rpt;
                objLayout.Save(objLayoutInfo);
            }
            return result;
        }
        /// <summary>
        /// The SQL comes whole from a resource, with no table-name substitution. The prompts below
        /// must match the parameters that script expects.
        /// </summary>
        public int GetOrCreateResumenAnual()
        {
            int result = 0;
            // lkptb is created but not used in this method.
            CLS_MAESTRA lkptb = new CLS_MAESTRA();
            string SQLHex = global::AuditaNETCoreCalmera.Properties.Resources.scr_ResumenAnual;
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "AuditaNet_ResumenAnual";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();
            infoReport.Name = ReportName;
            infoReport.Description = "Reporte resumen anual de comprobantes descargados del SAT.";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            // The resource text becomes the report's SQL as is. Nothing runs here, so an error in
            // the script only appears when the report is executed.
            infoReport.SQLStatement = SQLHex;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@ANIO";
            infoCriteria.FilterPrompt = "Año";
            infoCriteria.FieldType = "NUMERO";
            infoCriteria.CompareOperator = "=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);

            CLS_ReportQuestionInfo infoCriteria1 = new CLS_ReportQuestionInfo();
            // Origin is a required free-text prompt with no lookup help attached, unlike the
            // origin prompts of the product reports.
            infoCriteria1.FilterName = "@ORIGEN";
            infoCriteria1.FilterPrompt = "Origen";
            infoCriteria1.FieldType = "TEXTO";
            infoCriteria1.CompareOperator = "=";
            infoCriteria1.Obligatorio = true;
            infQuestions.Add(infoCriteria1);

            // CLAVE is the field type for a key-style entry, as opposed to free TEXTO or a NUMERO
            // value.
            CLS_ReportQuestionInfo infoCriteria2 = new CLS_ReportQuestionInfo();
            infoCriteria2.FilterName = "@INICIALES";
            infoCriteria2.FilterPrompt = "Iniciales";
            infoCriteria2.FieldType = "CLAVE";
            infoCriteria2.CompareOperator = "=";
            infoCriteria2.Obligatorio = true;
            infQuestions.Add(infoCriteria2);
            // No layout is attached for this report. Only the definition and its three prompts go
            // to Save.
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;
            return result;
        }
        /// <summary>
        /// Registers the yearly payments summary. It has the same three prompts as
        /// AuditaNet_ResumenAnual plus a payment-date prompt, and its script may contain the
        /// general configuration table token.
        /// </summary>
        public int GetOrCreateResumenAnualPagos()
        {
            int result = 0;
            CLS_MAESTRA lkptb = new CLS_MAESTRA();
            string SQLHex = global::AuditaNETCoreCalmera.Properties.Resources.scr_ResumenAnualPagos;
            // The config table name is put into the script only when the lookup returns a
            // non-empty name. Otherwise the literal token gGeneralConfigTableName stays in the
            // stored SQL.
            string gGeneralConfig = lkptb.GetHeaderTableName("gGeneralConfig");
            if (!string.IsNullOrEmpty(gGeneralConfig))
                SQLHex = SQLHex.Replace("gGeneralConfigTableName", gGeneralConfig);

            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "AuditaNet_ResumenAnualPagos";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();
            infoReport.Name = ReportName;
            infoReport.Description = "Reporte resumen anual de Pagos descargados del SAT.";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = SQLHex;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@ANIO";
            infoCriteria.FilterPrompt = "Año";
            infoCriteria.FieldType = "NUMERO";
            infoCriteria.CompareOperator = "=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);

            CLS_ReportQuestionInfo infoCriteria1 = new CLS_ReportQuestionInfo();
            infoCriteria1.FilterName = "@ORIGEN";
            infoCriteria1.FilterPrompt = "Origen";
            infoCriteria1.FieldType = "TEXTO";
            infoCriteria1.CompareOperator = "=";
            infoCriteria1.Obligatorio = true;
            infQuestions.Add(infoCriteria1);

            CLS_ReportQuestionInfo infoCriteria2 = new CLS_ReportQuestionInfo();
            infoCriteria2.FilterName = "@INICIALES";
            infoCriteria2.FilterPrompt = "Iniciales";
            infoCriteria2.FieldType = "CLAVE";
            infoCriteria2.CompareOperator = "=";
            infoCriteria2.Obligatorio = true;
            infQuestions.Add(infoCriteria2);

            // @FECHAPAGO is declared as TEXTO, not FECHA, so the prompt passes whatever text the
            // user enters.
            CLS_ReportQuestionInfo infoCriteria3 = new CLS_ReportQuestionInfo();
            infoCriteria3.FilterName = "@FECHAPAGO";
            infoCriteria3.FilterPrompt = "FechaPago";
            infoCriteria3.FieldType = "TEXTO";
            infoCriteria3.CompareOperator = "=";
            infoCriteria3.Obligatorio = true;
            infQuestions.Add(infoCriteria3);
            // Four prompts reach Save in the order they were added: year, origin, initials,
            // payment date.
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;
            return result;
        }
        /// <summary>
        /// A second payments summary built exactly like GetOrCreateResumenAnualPagos. It differs
        /// only in the resource script, the catalog name and the description.
        /// </summary>
        public int GetOrCreateResumenAnualPagos2()
        {
            int result = 0;
            CLS_MAESTRA lkptb = new CLS_MAESTRA();
            string SQLHex = global::AuditaNETCoreCalmera.Properties.Resources.scr_ResumenAnualPagos2;
            string gGeneralConfig = lkptb.GetHeaderTableName("gGeneralConfig");
            if (!string.IsNullOrEmpty(gGeneralConfig))
                SQLHex = SQLHex.Replace("gGeneralConfigTableName", gGeneralConfig);

            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "AuditaNet_ResumenAnualPagos2";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();
            infoReport.Name = ReportName;
            infoReport.Description = "Reporte resumen anual de Pagos descargados del SAT. 2";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = SQLHex;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@ANIO";
            infoCriteria.FilterPrompt = "Año";
            infoCriteria.FieldType = "NUMERO";
            infoCriteria.CompareOperator = "=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);

            CLS_ReportQuestionInfo infoCriteria1 = new CLS_ReportQuestionInfo();
            infoCriteria1.FilterName = "@ORIGEN";
            infoCriteria1.FilterPrompt = "Origen";
            infoCriteria1.FieldType = "TEXTO";
            infoCriteria1.CompareOperator = "=";
            infoCriteria1.Obligatorio = true;
            infQuestions.Add(infoCriteria1);

            CLS_ReportQuestionInfo infoCriteria2 = new CLS_ReportQuestionInfo();
            infoCriteria2.FilterName = "@INICIALES";
            infoCriteria2.FilterPrompt = "Iniciales";
            infoCriteria2.FieldType = "CLAVE";
            infoCriteria2.CompareOperator = "=";
            infoCriteria2.Obligatorio = true;
            infQuestions.Add(infoCriteria2);

            CLS_ReportQuestionInfo infoCriteria3 = new CLS_ReportQuestionInfo();
            infoCriteria3.FilterName = "@FECHAPAGO";
            infoCriteria3.FilterPrompt = "FechaPago";
            infoCriteria3.FieldType = "TEXTO";
            infoCriteria3.CompareOperator = "=";
            infoCriteria3.Obligatorio = true;
            infQuestions.Add(infoCriteria3);
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;
            return result;
        }
        /// <summary>
        /// Registers the monthly summary with five required prompts: year, month, the cancelled
        /// flag, origin and initials. The script is stored with no substitution.
        /// </summary>
        public int GetOrCreateResumenMensual()
        {
            int result = 0;
            CLS_MAESTRA lkptb = new CLS_MAESTRA();
            string SQLHex = global::AuditaNETCoreCalmera.Properties.Resources.scr_AuditaNet_ResumenMensual;
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "AuditaNet_ResumenMensual";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();
            infoReport.Name = ReportName;
            infoReport.Description = "Reporte resumen mensual de comprobantes descargados del SAT.";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = SQLHex;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@ANIO";
            infoCriteria.FilterPrompt = "Año";
            infoCriteria.FieldType = "NUMERO";
            infoCriteria.CompareOperator = "=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);

            CLS_ReportQuestionInfo infoCriteria1 = new CLS_ReportQuestionInfo();
            // Month is a plain NUMERO prompt, and nothing here limits it to 1 through 12. Any
            // range check has to happen in the script.
            infoCriteria1.FilterName = "@MES";
            infoCriteria1.FilterPrompt = "Mes";
            infoCriteria1.FieldType = "NUMERO";
            infoCriteria1.CompareOperator = "=";
            infoCriteria1.Obligatorio = true;
            infQuestions.Add(infoCriteria1);

            // @CANCELADOS is a numeric flag prompt. It is asked third, between month and origin,
            // in the order the prompts were added.
            CLS_ReportQuestionInfo infoCriteria5 = new CLS_ReportQuestionInfo();
            infoCriteria5.FilterName = "@CANCELADOS";
            infoCriteria5.FilterPrompt = "Cancelados";
            infoCriteria5.FieldType = "NUMERO";
            infoCriteria5.CompareOperator = "=";
            infoCriteria5.Obligatorio = true;
            infQuestions.Add(infoCriteria5);

            CLS_ReportQuestionInfo infoCriteria2 = new CLS_ReportQuestionInfo();
            infoCriteria2.FilterName = "@ORIGEN";
            infoCriteria2.FilterPrompt = "Origen";
            infoCriteria2.FieldType = "TEXTO";
            infoCriteria2.CompareOperator = "=";
            infoCriteria2.Obligatorio = true;
            infQuestions.Add(infoCriteria2);

            CLS_ReportQuestionInfo infoCriteria3 = new CLS_ReportQuestionInfo();
            infoCriteria3.FilterName = "@INICIALES";
            infoCriteria3.FilterPrompt = "Iniciales";
            infoCriteria3.FieldType = "CLAVE";
            infoCriteria3.CompareOperator = "=";
            infoCriteria3.Obligatorio = true;
            infQuestions.Add(infoCriteria3);
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;
            return result;
        }
        /// <summary>
        /// Monthly summary for cancelled documents. It has the same prompts as
        /// AuditaNet_ResumenMensual without the cancelled flag, and it is stored under the name in
        /// ResumenMensualCanceladosReportName.
        /// </summary>
        public int GetOrCreateResumenMensualCancelados()
        {
            int result = 0;
            CLS_MAESTRA lkptb = new CLS_MAESTRA();
            string SQLHex = global::AuditaNETCoreCalmera.Properties.Resources.scr_AuditaNET_ResumenMensualCancelados;
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = ResumenMensualCanceladosReportName;
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();
            infoReport.Name = ReportName;
            infoReport.Description = "Reporte resumen mensual de comprobantes cancelados descargados del SAT.";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = SQLHex;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@ANIO";
            infoCriteria.FilterPrompt = "Año";
            infoCriteria.FieldType = "NUMERO";
            infoCriteria.CompareOperator = "=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);

            CLS_ReportQuestionInfo infoCriteria1 = new CLS_ReportQuestionInfo();
            infoCriteria1.FilterName = "@MES";
            infoCriteria1.FilterPrompt = "Mes";
            infoCriteria1.FieldType = "NUMERO";
            infoCriteria1.CompareOperator = "=";
            infoCriteria1.Obligatorio = true;
            infQuestions.Add(infoCriteria1);

            CLS_ReportQuestionInfo infoCriteria2 = new CLS_ReportQuestionInfo();
            infoCriteria2.FilterName = "@ORIGEN";
            infoCriteria2.FilterPrompt = "Origen";
            infoCriteria2.FieldType = "TEXTO";
            infoCriteria2.CompareOperator = "=";
            infoCriteria2.Obligatorio = true;
            infQuestions.Add(infoCriteria2);

            CLS_ReportQuestionInfo infoCriteria3 = new CLS_ReportQuestionInfo();
            infoCriteria3.FilterName = "@INICIALES";
            infoCriteria3.FilterPrompt = "Iniciales";
            infoCriteria3.FieldType = "CLAVE";
            infoCriteria3.CompareOperator = "=";
            infoCriteria3.Obligatorio = true;
            infQuestions.Add(infoCriteria3);
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;
            return result;
        }
        /// <summary>
        /// Registers AuditaNet_Auditoria over the scr_Auditar4 script with no substitution. It has
        /// four required prompts: year, month, the PORFECHATIMBRADO switch and origin.
        /// </summary>
        public int GetOrCreateReporteAuditoria()
        {
            int result = 0;
            CLS_MAESTRA lkptb = new CLS_MAESTRA();
            string SQLHex = global::AuditaNETCoreCalmera.Properties.Resources.scr_Auditar4;
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "AuditaNet_Auditoria";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();
            infoReport.Name = ReportName;
            infoReport.Description = "Reporte principal de auditoria de comprobantes.";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = SQLHex;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@ANIO";
            infoCriteria.FilterPrompt = "Año";
            infoCriteria.FieldType = "NUMERO";
            infoCriteria.CompareOperator = "=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);

            CLS_ReportQuestionInfo infoCriteria1 = new CLS_ReportQuestionInfo();
            infoCriteria1.FilterName = "@MES";
            infoCriteria1.FilterPrompt = "Mes";
            infoCriteria1.FieldType = "NUMERO";
            infoCriteria1.CompareOperator = "=";
            infoCriteria1.Obligatorio = true;
            infQuestions.Add(infoCriteria1);

            CLS_ReportQuestionInfo infoCriteria4 = new CLS_ReportQuestionInfo();
            // This prompt is declared NUMERO, so a numeric value is asked for. What each value
            // means is defined by the script, not here.
            infoCriteria4.FilterName = "@PORFECHATIMBRADO";
            infoCriteria4.FilterPrompt = "Por Fecha de Timbrado";
            infoCriteria4.FieldType = "NUMERO";
            infoCriteria4.CompareOperator = "=";
            infoCriteria4.Obligatorio = true;
            infQuestions.Add(infoCriteria4);

            CLS_ReportQuestionInfo infoCriteria2 = new CLS_ReportQuestionInfo();
            infoCriteria2.FilterName = "@ORIGEN";
            infoCriteria2.FilterPrompt = "Origen";
            infoCriteria2.FieldType = "TEXTO";
            infoCriteria2.CompareOperator = "=";
            infoCriteria2.Obligatorio = true;
            infQuestions.Add(infoCriteria2);

            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;
            return result;
        }
        /// <summary>
        /// Audit variant that takes a start date and an end date instead of a year and a month. It
        /// runs over scr_Auditar2 with both master table names put in.
        /// </summary>
        public int GetOrCreateReporteAuditoria2()
        {
            int result = 0;
            CLS_MAESTRA lkptb = new CLS_MAESTRA();
            // Both master table names are put into the script in place of the @-delimited tokens.
            // The surrounding @ characters keep "@gMaestra@" from matching inside "@gMaestraSAT@".
            string MaestraSAT = lkptb.GetHeaderTableName("gMaestraSAT");
            string MaestraNPR = lkptb.GetHeaderTableName("gMaestra");
            string SQLHex = global::AuditaNETCoreCalmera.Properties.Resources.scr_Auditar2.Replace("@gMaestraSAT@", MaestraSAT)
                .Replace("@gMaestra@", MaestraNPR);
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "AuditaNet_Auditoria2";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
            {
                infoReport = new CLS_ReportInfo();
            }
            infoReport.Name = ReportName;
            infoReport.Description = "Reporte principal de auditoria de comprobantes 2.";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = SQLHex;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            // These date prompts use "=" rather than a range operator. The values are passed
            // straight to the script's own parameters.
            infoCriteria.FilterName = "@FINI";
            infoCriteria.FilterPrompt = "Fecha Inicio";
            infoCriteria.FieldType = "FECHA";
            infoCriteria.CompareOperator = "=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);

            CLS_ReportQuestionInfo infoCriteria1 = new CLS_ReportQuestionInfo();
            infoCriteria1.FilterName = "@FFIN";
            infoCriteria1.FilterPrompt = "Fecha Fin";
            infoCriteria1.FieldType = "FECHA";
            infoCriteria1.CompareOperator = "=";
            infoCriteria1.Obligatorio = true;
            infQuestions.Add(infoCriteria1);

            CLS_ReportQuestionInfo infoCriteria4 = new CLS_ReportQuestionInfo();
            infoCriteria4.FilterName = "@PORFECHATIMBRADO";
            infoCriteria4.FilterPrompt = "Por Fecha de Timbrado";
            infoCriteria4.FieldType = "NUMERO";
            infoCriteria4.CompareOperator = "=";
            infoCriteria4.Obligatorio = true;
            infQuestions.Add(infoCriteria4);

            CLS_ReportQuestionInfo infoCriteria2 = new CLS_ReportQuestionInfo();
            infoCriteria2.FilterName = "@ORIGEN";
            infoCriteria2.FilterPrompt = "Origen";
            infoCriteria2.FieldType = "TEXTO";
            infoCriteria2.CompareOperator = "=";
            infoCriteria2.Obligatorio = true;
            infQuestions.Add(infoCriteria2);

            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;
            return result;
        }
        /// <summary>
        /// Registers AuditaNet_AuditoriaNomina with two required dates and no layout. Its script
        /// receives the physical voucher-header and receipt table names.
        /// </summary>
        public int GetOrCreateReporteAuditoriaNomina()
        {
            int result = 0;
            CLS_MAESTRA lkptb = new CLS_MAESTRA();
            string MaestraSAT = lkptb.GetHeaderTableName("gMaestraSAT");
            string CompNomSAT = lkptb.GetHeaderTableName("gComprobanteSATENC");
            // gRecibosSAT is a header-table lookup like the others. A null or empty result removes
            // the @gRecibosSAT@ token from the script instead of failing.
            string NominasSAT = lkptb.GetHeaderTableName("gRecibosSAT");
            // MaestraSAT is looked up here, but only the receipt and voucher header names are put
            // into this script.
            string SQLHex = global::AuditaNETCoreCalmera.Properties.Resources.scr_AuditarNomina.Replace("@gComprobanteSATENC@", CompNomSAT)
                .Replace("@gRecibosSAT@", NominasSAT);
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "AuditaNet_AuditoriaNomina";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
            {
                infoReport = new CLS_ReportInfo();
            }
            infoReport.Name = ReportName;
            infoReport.Description = "Reporte de auditoria de comprobantes de nómina.";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = SQLHex;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@FINI";
            infoCriteria.FilterPrompt = "Fecha Inicio";
            infoCriteria.FieldType = "FECHA";
            infoCriteria.CompareOperator = "=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);

            CLS_ReportQuestionInfo infoCriteria1 = new CLS_ReportQuestionInfo();
            infoCriteria1.FilterName = "@FFIN";
            infoCriteria1.FilterPrompt = "Fecha Fin";
            infoCriteria1.FieldType = "FECHA";
            infoCriteria1.CompareOperator = "=";
            infoCriteria1.Obligatorio = true;
            infQuestions.Add(infoCriteria1);
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;
            return result;
        }
        /// <summary>
        /// Has the same four prompts as AuditaNet_Auditoria, over the scr_AuditarConImpuestos
        /// script. Its description matches that report's word for word, so only the name tells the
        /// two apart in the catalog.
        /// </summary>
        public int GetOrCreateReporteAuditoriaConImpuestos()
        {
            int result = 0;
            CLS_MAESTRA lkptb = new CLS_MAESTRA();
            string SQLHex = global::AuditaNETCoreCalmera.Properties.Resources.scr_AuditarConImpuestos;
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "AuditaNet_AuditoriaConImpuestos";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();
            infoReport.Name = ReportName;
            infoReport.Description = "Reporte principal de auditoria de comprobantes.";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = SQLHex;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@ANIO";
            infoCriteria.FilterPrompt = "Año";
            infoCriteria.FieldType = "NUMERO";
            infoCriteria.CompareOperator = "=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);

            CLS_ReportQuestionInfo infoCriteria1 = new CLS_ReportQuestionInfo();
            infoCriteria1.FilterName = "@MES";
            infoCriteria1.FilterPrompt = "Mes";
            infoCriteria1.FieldType = "NUMERO";
            infoCriteria1.CompareOperator = "=";
            infoCriteria1.Obligatorio = true;
            infQuestions.Add(infoCriteria1);

            CLS_ReportQuestionInfo infoCriteria4 = new CLS_ReportQuestionInfo();
            infoCriteria4.FilterName = "@PORFECHATIMBRADO";
            infoCriteria4.FilterPrompt = "Por Fecha de Timbrado";
            infoCriteria4.FieldType = "NUMERO";
            infoCriteria4.CompareOperator = "=";
            infoCriteria4.Obligatorio = true;
            infQuestions.Add(infoCriteria4);

            CLS_ReportQuestionInfo infoCriteria2 = new CLS_ReportQuestionInfo();
            infoCriteria2.FilterName = "@ORIGEN";
            infoCriteria2.FilterPrompt = "Origen";
            infoCriteria2.FieldType = "TEXTO";
            infoCriteria2.CompareOperator = "=";
            infoCriteria2.Obligatorio = true;
            infQuestions.Add(infoCriteria2);

            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;
            return result;
        }
        #endregion

        #region Reportes del emisor
        /// <summary>
        /// Yearly purchases report, the purchases counterpart of getOrCreateReportVentasTotales.
        /// Its Compras_Totales02 layout is stored as Compras_Totales.rpt.
        /// </summary>
        public int getOrCreateReportComprasTotales()
        {
            int result = 0;
            string sql = "EXEC [DBO].[usp_AUDITANET_GET_COMPRAS_TOTALES] " +
                "@ANIO = @ANIO";
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "GetComprasAnual";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();
            infoReport.Name = ReportName;
            infoReport.Description = "Formato de impresion";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = sql;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@ANIO";
            infoCriteria.FilterPrompt = "Año";
            infoCriteria.FieldType = "NUMERO";
            infoCriteria.CompareOperator = "=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
            {
                result = infoReport.Id;
            }
            if (infoReport.ActualizarPorChk)
            {
                var rpt = global::AuditaNETCoreCalmera.Properties.Resources.Compras_Totales02;
                CLS_FileAttach objLayout = new CLS_FileAttach();
                var objLayoutInfo = objLayout.GetFileAttach("dbCONF_REPORTES", result);
                if (objLayoutInfo is null || objLayoutInfo.Id <= 0)
                    objLayoutInfo = new CLS_FileAttachInfo
                    {
                        ProgramSec = "dbCONF_REPORTES",
                        IdSec = result,
                    };
                objLayoutInfo.ProgramSec = "dbCONF_REPORTES";
                objLayoutInfo.IdSec = result;
                objLayoutInfo.AttachDate = DateTime.Now;
                objLayoutInfo.FileName = "Compras_Totales.rpt";
                objLayoutInfo.FileData = rpt;
                objLayout.Save(objLayoutInfo);
            }
            return result;
        }
        public int getOrCreateReportIngresosVsEgresos()
        {
            int result = 0;
            // This report runs the same purchases-total procedure as GetComprasAnual. Only the
            // stored name and the attached layout differ.
            string sql = "EXEC [DBO].[usp_AUDITANET_GET_COMPRAS_TOTALES] " +
                "@ANIO = @ANIO";
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "IngresoVsEgresoAnual";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();
            infoReport.Name = ReportName;
            infoReport.Description = "Formato de impresion";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = sql;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@ANIO";
            infoCriteria.FilterPrompt = "Año";
            infoCriteria.FieldType = "NUMERO";
            infoCriteria.CompareOperator = "=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
            {
                result = infoReport.Id;
            }
            if (infoReport.ActualizarPorChk)
            {
                // The layout is the ResumenIngresoVsEgreso01 resource, stored under this report's
                // id as ResumenIngresoVsEgreso.rpt.
                var rpt = global::AuditaNETCoreCalmera.Properties.Resources.ResumenIngresoVsEgreso01;
                CLS_FileAttach objLayout = new CLS_FileAttach();
                var objLayoutInfo = objLayout.GetFileAttach("dbCONF_REPORTES", result);
                if (objLayoutInfo is null || objLayoutInfo.Id <= 0)
                    objLayoutInfo = new CLS_FileAttachInfo
                    {
                        ProgramSec = "dbCONF_REPORTES",
                        IdSec = result,
                    };
                objLayoutInfo.ProgramSec = "dbCONF_REPORTES";
                objLayoutInfo.IdSec = result;
                objLayoutInfo.AttachDate = DateTime.Now;
                objLayoutInfo.FileName = "ResumenIngresoVsEgreso.rpt";
                objLayoutInfo.FileData = rpt;
                objLayout.Save(objLayoutInfo);
            }
            return result;
        }
        /// <summary>
        /// Date-range sales-by-product report. It follows the same steps as the client and supplier
        /// 80-20 reports, with the inclusive &gt;= and &lt;= pair.
        /// </summary>
        public int getOrCreateReportVentasProducto8020()
        {
            int result = 0;
            string sql = "EXEC [DBO].[usp_AUDITANET_GET_VENTAS_POR_PRODUCTO] " +
                  "@FechaInicial = @FechaInicial," +
                  "@FechaFinal = @FechaFinal";
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "GetVentasProducto80-20";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
            {
                infoReport = new CLS_ReportInfo();
            }
            infoReport.Name = ReportName;
            infoReport.Description = "Formato de impresion";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = sql;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@FechaInicial";
            infoCriteria.FilterPrompt = "Fecha de Inicio";
            infoCriteria.FieldType = "FECHA";
            infoCriteria.CompareOperator = ">=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);
            CLS_ReportQuestionInfo infoCriteria2 = new CLS_ReportQuestionInfo();
            infoCriteria2.FilterName = "@FechaFinal";
            infoCriteria2.FilterPrompt = "Fecha Final";
            infoCriteria2.FieldType = "FECHA";
            infoCriteria2.CompareOperator = "<=";
            infoCriteria2.Obligatorio = true;
            infQuestions.Add(infoCriteria2);
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
            {
                result = infoReport.Id;
            }
            if (infoReport.ActualizarPorChk)
            {
                var rpt = global::AuditaNETCoreCalmera.Properties.Resources.Ventas_producto_80_20;
                CLS_FileAttach objLayout = new CLS_FileAttach();
                var objLayoutInfo = objLayout.GetFileAttach("dbCONF_REPORTES", result);
                if (objLayoutInfo is null || objLayoutInfo.Id <= 0)
                    objLayoutInfo = new CLS_FileAttachInfo
                    {
                        ProgramSec = "dbCONF_REPORTES",
                        IdSec = result,
                    };
                objLayoutInfo.ProgramSec = "dbCONF_REPORTES";
                objLayoutInfo.IdSec = result;
                objLayoutInfo.AttachDate = DateTime.Now;
                // The stored name has a capital P although the resource is Ventas_producto_80_20.
                // Only the stored name is what a consumer of the attachment sees.
                objLayoutInfo.FileName = "Ventas_Producto_80_20.rpt";
                objLayoutInfo.FileData = rpt;
                objLayout.Save(objLayoutInfo);
            }
            return result;
        }
        /// <summary>
        /// Date-range purchases-by-product report. Its stored layout name,
        /// Compras_Producto_80_20_04.rpt, keeps the resource's 04 suffix, unlike
        /// Ventas_Totales.rpt.
        /// </summary>
        public int getOrCreateReportComprasProducto8020()
        {
            int result = 0;
            string sql = "EXEC [DBO].[usp_AUDITANET_GET_COMPRAS_POR_PRODUCTO] " +
                  "@FechaInicial = @FechaInicial," +
                  "@FechaFinal = @FechaFinal";
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "GetComprasProducto80-20";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();
            infoReport.Name = ReportName;
            infoReport.Description = "Formato de impresion";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = sql;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@FechaInicial";
            infoCriteria.FilterPrompt = "Fecha de Inicio";
            infoCriteria.FieldType = "FECHA";
            infoCriteria.CompareOperator = ">=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);
            CLS_ReportQuestionInfo infoCriteria2 = new CLS_ReportQuestionInfo();
            infoCriteria2.FilterName = "@FechaFinal";
            infoCriteria2.FilterPrompt = "Fecha Final";
            infoCriteria2.FieldType = "FECHA";
            infoCriteria2.CompareOperator = "<=";
            infoCriteria2.Obligatorio = true;
            infQuestions.Add(infoCriteria2);
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;

            if (infoReport.ActualizarPorChk)
            {
                var rpt = global::AuditaNETCoreCalmera.Properties.Resources.Compras_Producto_80_20_04;
                CLS_FileAttach objLayout = new CLS_FileAttach();
                var objLayoutInfo = objLayout.GetFileAttach("dbCONF_REPORTES", result);
                if (objLayoutInfo is null || objLayoutInfo.Id <= 0)
                    objLayoutInfo = new CLS_FileAttachInfo
                    {
                        ProgramSec = "dbCONF_REPORTES",
                        IdSec = result,
                    };
                objLayoutInfo.ProgramSec = "dbCONF_REPORTES";
                objLayoutInfo.IdSec = result;
                objLayoutInfo.AttachDate = DateTime.Now;
                objLayoutInfo.FileName = "Compras_Producto_80_20_04.rpt";
                objLayoutInfo.FileData = rpt;
                objLayout.Save(objLayoutInfo);
            }
            return result;
        }
        /// <summary>
        /// Registers the two-period client comparison from the shared comparison template, with the
        /// physical voucher header table put in.
        /// </summary>
        public int getOrCreateReportComparativoClient()
        {
            int result = 0;
            // CLS_MAESTRA is written with its full eBOOK namespace here, while most other methods
            // use the short name.
            var InfoH = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer.CLS_MAESTRA();
            // A null or empty lookup result removes every @ComprobanteENC token from the template
            // instead of failing.
            var ComprobanteENC = InfoH.GetHeaderTableName("gComprobanteSATENC");
            // The same template serves both comparison reports. Here only the voucher header table
            // is substituted, which leaves the client-side wording and columns as written.
            var SQL = global::AuditaNETCoreCalmera.Properties.Resources.ReporteComparativo_Cliente_Proveedor.Replace("@ComprobanteENC", ComprobanteENC);

            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "ReporteComparativoClientes";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();
            infoReport.Name = ReportName;
            infoReport.Description = "Reporte comparativo entre periodos de las ventas realizadas a clientes.";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = SQL;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();

            // Four mandatory dates define two periods to compare. Each period uses >= for its
            // start and <= for its end.
            infoCriteria.FilterName = "@pInit1";
            infoCriteria.FilterPrompt = "Fecha de Inicio de Primer Periodo";
            infoCriteria.FieldType = "FECHA";
            infoCriteria.CompareOperator = ">=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);
            // infoCriteria is reused as a variable, but it gets a new object before each prompt.
            // The list therefore holds four distinct entries.
            infoCriteria = new CLS_ReportQuestionInfo();

            infoCriteria.FilterName = "@pFin1";
            infoCriteria.FilterPrompt = "Fecha Final de Primer Periodo";
            infoCriteria.FieldType = "FECHA";
            infoCriteria.CompareOperator = "<=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);

            infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@pInit2";
            infoCriteria.FilterPrompt = "Fecha de Inicio de Segundo Periodo";
            infoCriteria.FieldType = "FECHA";
            infoCriteria.CompareOperator = ">=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);
            infoCriteria = new CLS_ReportQuestionInfo();

            infoCriteria.FilterName = "@pFin2";
            infoCriteria.FilterPrompt = "Fecha Final de Segundo Periodo";
            infoCriteria.FieldType = "FECHA";
            infoCriteria.CompareOperator = "<=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);

            // All four dates go to Save as defined. Nothing here checks that each start comes
            // before its end or that the two periods do not overlap.
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);

            if (infoReport.Id > 0)
                result = infoReport.Id;

            if (infoReport.ActualizarPorChk)
            {
                // The layout comes from the ReportComparativoClientes resource and is stored as
                // ReporteComparativoClientes.rpt.
                var rpt = global::AuditaNETCoreCalmera.Properties.Resources.ReportComparativoClientes;
                CLS_FileAttach objLayout = new CLS_FileAttach();
                var objLayoutInfo = objLayout.GetFileAttach("dbCONF_REPORTES", result);
                if (objLayoutInfo is null || objLayoutInfo.Id <= 0)
                    objLayoutInfo = new CLS_FileAttachInfo
                    {
                        ProgramSec = "dbCONF_REPORTES",
                        IdSec = result,
                    };
                objLayoutInfo.ProgramSec = "dbCONF_REPORTES";
                objLayoutInfo.IdSec = result;
                objLayoutInfo.AttachDate = DateTime.Now;
                objLayoutInfo.FileName = "ReporteComparativoClientes.rpt";
                objLayoutInfo.FileData = rpt;
                objLayout.Save(objLayoutInfo);
            }
            return result;
        }
        /// <summary>
        /// Registers the supplier comparison from the same template as the client one. Client terms
        /// in the template are rewritten into supplier terms before the report is saved.
        /// </summary>
        public int getOrCreateReportComparativoSupplier()
        {
            int result = 0;
            var InfoH = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer.CLS_MAESTRA();
            var ComprobanteENC = InfoH.GetHeaderTableName("gComprobanteSATENC");
            // This substitution runs first, so the later replacements also scan the table name it
            // puts in. A name containing clientes or rfcreceptorsat would be changed as well.
            var SQL = global::AuditaNETCoreCalmera.Properties.Resources.ReporteComparativo_Cliente_Proveedor.Replace("@ComprobanteENC", ComprobanteENC);

            // The client template is turned into the supplier version by plain text substitution.
            // Every occurrence of "clientes" and "rfcreceptorsat" is rewritten, including any
            // inside other identifiers, and the match is case sensitive.
            SQL = SQL.Replace("clientes", "proveedores").Replace("rfcreceptorsat", "rfcemisorsat");
            // Example: with the eSupplier lookup returning T_SUP, every eclient in the template
            // becomes T_SUP, including any eclient inside a longer word.
            var eSupplier = InfoH.GetHeaderTableName("eSupplier");
            // This substitution must come after the one above. The replaced table name could
            // itself contain one of the earlier tokens and would otherwise be rewritten again.
            SQL = SQL.Replace("eclient", eSupplier);

            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "ReporteComparativoSupplier";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
            {
                infoReport = new CLS_ReportInfo();
            }
            infoReport.Name = ReportName;
            infoReport.Description = "Reporte comparativo entre periodos de las compras realizadas a proveedores.";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = SQL;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();

            infoCriteria.FilterName = "@pInit1";
            infoCriteria.FilterPrompt = "Fecha de Inicio de Primer Periodo";
            infoCriteria.FieldType = "FECHA";
            infoCriteria.CompareOperator = ">=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);
            infoCriteria = new CLS_ReportQuestionInfo();

            infoCriteria.FilterName = "@pFin1";
            infoCriteria.FilterPrompt = "Fecha Final de Primer Periodo";
            infoCriteria.FieldType = "FECHA";
            infoCriteria.CompareOperator = "<=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);

            infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@pInit2";
            infoCriteria.FilterPrompt = "Fecha de Inicio de Segundo Periodo";
            infoCriteria.FieldType = "FECHA";
            infoCriteria.CompareOperator = ">=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);
            infoCriteria = new CLS_ReportQuestionInfo();

            infoCriteria.FilterName = "@pFin2";
            infoCriteria.FilterPrompt = "Fecha Final de Segundo Periodo";
            infoCriteria.FieldType = "FECHA";
            infoCriteria.CompareOperator = "<=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;

            if (infoReport.ActualizarPorChk)
            {
                var rpt = global::AuditaNETCoreCalmera.Properties.Resources.ReportComparativoSuppliers;
                CLS_FileAttach objLayout = new CLS_FileAttach();
                var objLayoutInfo = objLayout.GetFileAttach("dbCONF_REPORTES", result);
                if (objLayoutInfo is null || objLayoutInfo.Id <= 0)
                    objLayoutInfo = new CLS_FileAttachInfo
                    {
                        ProgramSec = "dbCONF_REPORTES",
                        IdSec = result,
                    };
                objLayoutInfo.ProgramSec = "dbCONF_REPORTES";
                objLayoutInfo.IdSec = result;
                objLayoutInfo.AttachDate = DateTime.Now;
                // The file is stored as ReporteComparativoProveedores.rpt, although the resource
                // is ReportComparativoSuppliers.
                objLayoutInfo.FileName = "ReporteComparativoProveedores.rpt";
                objLayoutInfo.FileData = rpt;
                objLayout.Save(objLayoutInfo);
            }
            return result;
        }
        /// <summary>
        /// Registers GetProductosAnual from the aud_query_productosanual script, with a year prompt
        /// and an origin prompt linked to a lookup help. No layout is attached here.
        /// CreateProductsCube uses the returned id as its source report.
        /// </summary>
        public int getOrCreateReportProducts()
        {
            int result = 0;
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "GetProductosAnual";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();
            infoReport.Name = ReportName;
            infoReport.Description = "Formato de impresion";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            // The resource text is assigned straight to the report, with no table-name
            // substitution.
            infoReport.SQLStatement = global::AuditaNETCoreCalmera.Properties.Resources.aud_query_productosanual;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@ANIO";
            // The captions here are upper case (AÑO, ORIGEN), unlike the mixed-case captions of
            // most other reports. Only the display text differs.
            infoCriteria.FilterPrompt = "AÑO";
            infoCriteria.FieldType = "NUMERO";
            infoCriteria.CompareOperator = "=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);
            // A new object is needed for the origin prompt. Setting fields without it would
            // overwrite the year prompt already in the list.
            infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@ORIGEN";
            infoCriteria.FilterPrompt = "ORIGEN";
            infoCriteria.FieldType = "TEXTO";
            infoCriteria.CompareOperator = "=";
            // The origin prompt is linked to a lookup help. Calling this may insert the help row
            // as a side effect, even when the report itself is not saved.
            infoCriteria.HelpId = GetOrCreateReportHelp();
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);
            //Se guarda el reporte
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;
            return result;
        }
        /// <summary>
        /// Returns the id of the help lookup for the origin table, creating it on first use. The
        /// result is 0 when the origin table has no header table name, and then no help row is
        /// created.
        /// </summary>
        private int GetOrCreateReportHelp()
        {
            int result;
            var objBook = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer.CLS_Book();

            int IdBook = objBook.GetBookId("gOrigen");

            var gOrigenTableMd = new CLS_MAESTRA();
            // The origin table's physical name drives everything below. It gates the lookup, is
            // stored as the help's TableName, and supplies the book id used in the code.
            var gOrigenTableH = gOrigenTableMd.GetHeaderTableName("gOrigen");
            result = 0;
            if (!string.IsNullOrEmpty(gOrigenTableH))
            {
                // CLS_HELP comes from the eBook namespace, one of two similarly named namespaces
                // imported above, so the full name pins which one is used.
                var dbhlp = new LORVAVEX.MINETRA.CoreFoundation.eBook.DataLayer.CLS_HELP();
                // The help is found by its description "AYUDA-OrigenComprobante". The value must
                // stay identical, or a second help row is inserted on the next call.
                var keyword = new CLS_TabEstInfo { Description = String.Concat("AYUDA", "-" + "OrigenComprobante") };
                // FindBy receives the keyword object with only Description set. The same object is
                // filled in and inserted later, so an inserted row carries exactly the description
                // that was searched for.
                List<LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_TabEstInfo> listIndexrs = dbhlp.FindBy(keyword);
                // When several rows share the description, the first one returned is used.
                if (listIndexrs != null && listIndexrs.Count > 0)
                    result = listIndexrs[0].Id;
                else
                {
                    keyword.Field1 = "Nombre";
                    keyword.Field2 = "Descripcion";
                    // The code is "AF4-" followed by the book id of the origin table. For example,
                    // book 12 gives "AF4-12".
                    keyword.Code = String.Format("AF4-{0}", gOrigenTableMd.GetBookIdbyTableName(gOrigenTableH));
                    keyword.Header1 = "Nombre";
                    keyword.Header2 = "Descripcion";
                    // TableName is the same physical name whose book id went into Code, so both
                    // fields refer to one table.
                    keyword.TableName = gOrigenTableH;
                    // The new id is kept as the result.
                    keyword.Id = dbhlp.Insert(keyword);
                    result = keyword.Id;
                }
            }
            return result;
        }
        #endregion

        #region Reportes Internos
        /// <summary>
        /// Creates the product cube only when no cube with this name exists. An existing cube, its
        /// source report and its layout are never updated here.
        /// </summary>
        public void CreateProductsCube()
        {
            try
            {
                // Only Name is set on the search template passed to FindBy.
                CLS_OLAPCubeInfo cube = new CLS_OLAPCubeInfo();
                cube.Name = "ResumenAnualProductos";
                CLS_OLAPCube bal = new CLS_OLAPCube();
                List<CLS_OLAPCubeInfo> listIndexrs = bal.FindBy(cube);
                // Null and an empty list both mean no cube exists. Any non-empty result, even one
                // with several matches, skips creation entirely.
                if (listIndexrs == null || listIndexrs.Count <= 0)
                {
                    int numID = 0;
                    // A new object is built for saving instead of reusing the search template.
                    // Only the fields set below are filled on it.
                    cube = new CLS_OLAPCubeInfo();
                    cube.Name = "ResumenAnualProductos";
                    cube.Description = cube.Name;
                    // Building the cube also registers the source report and its origin help. The
                    // cube keeps the report id that call returns, which is 0 if the report is
                    // neither stored nor saved.
                    cube.ReportSourceId = getOrCreateReportProducts();
                    cube.AllowExportExcel = true;
                    cube.AllowPrintPreview = true;
                    // The value returned by the cube save becomes the IdSec of the layout. A 0
                    // here would key the layout as ("OlapCubeLayout", 0).
                    numID = bal.Save(cube);
                    // The cube id must be known before the layout is attached, because the layout
                    // is keyed by ("OlapCubeLayout", cube id).
                    cube.Id = numID;
                    CLS_FileAttach objLayout = new CLS_FileAttach();
                    CLS_FileAttachInfo objLayoutInfo = new CLS_FileAttachInfo
                    {
                        ProgramSec = "OlapCubeLayout",
                        IdSec = numID,
                        AttachDate = DateTime.Now,
                        FileName = "layout",
                        FileData = System.Text.Encoding.UTF8.GetBytes(global::AuditaNETCoreCalmera.Properties.Resources.CuboProductos)
                    };
                    // The layout row here is always a new object, and no existing attachment is
                    // looked up first. This branch runs only when no cube with the name was found.
                    objLayout.Save(objLayoutInfo);
                }
            }
            catch (Exception Ex)
            {
                // Wraps any failure with the method name. Only the message is kept; the original
                // exception is not attached.
                throw new Exception(String.Format("CLS_ReportsBAl.CreateProductsCube: {0}", Ex.Message));
            }
        }

        /// <summary>
        /// Registers GetProductosAnual2, which runs SP_AUD_RESUMENPRODUCTOSANUAL through an EXEC
        /// and attaches the rpt_aud_products01_0_2 layout. GetProductosAnual, by contrast, stores a
        /// full script and no layout.
        /// </summary>
        public int getOrCreateReportProductsAnual()
        {
            int result = 0;
            // Origin is asked first here. The help for the origin prompt is the same one
            // GetProductosAnual uses.
            string sql = "EXEC [DBO].[SP_AUD_RESUMENPRODUCTOSANUAL] @ORIGEN=@ORIGEN, " +
                "@ANIO = @ANIO";
            // The EXEC text reads "EXEC [DBO].[SP_AUD_RESUMENPRODUCTOSANUAL] @ORIGEN=@ORIGEN,
            // @ANIO = @ANIO". The spacing around = differs between the two pairs, and T-SQL
            // ignores it.
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "GetProductosAnual2";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
            {
                infoReport = new CLS_ReportInfo();
            }
            infoReport.Name = ReportName;
            infoReport.Description = "GetProductosAnual2";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = sql;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@ORIGEN";
            infoCriteria.FilterPrompt = "Origen";
            infoCriteria.FieldType = "TEXTO";
            infoCriteria.CompareOperator = "=";
            infoCriteria.Obligatorio = true;
            // The help is fetched or created on every call, before the flag check. The help row
            // can therefore be inserted even when the report itself is not saved.
            infoCriteria.HelpId = GetOrCreateReportHelp();
            infQuestions.Add(infoCriteria);
            CLS_ReportQuestionInfo infoCriteria2 = new CLS_ReportQuestionInfo();
            infoCriteria2.FilterName = "@ANIO";
            infoCriteria2.FilterPrompt = "Año";
            infoCriteria2.FieldType = "NUMERO";
            infoCriteria2.CompareOperator = "=";
            infoCriteria2.Obligatorio = true;
            infQuestions.Add(infoCriteria2);
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;

            if (infoReport.ActualizarPorChk)
            {
                var rpt = global::AuditaNETCoreCalmera.Properties.Resources.rpt_aud_products01_0_2;
                CLS_FileAttach objLayout = new CLS_FileAttach();
                var objLayoutInfo = objLayout.GetFileAttach("dbCONF_REPORTES", result);
                if (objLayoutInfo is null || objLayoutInfo.Id <= 0)
                    objLayoutInfo = new CLS_FileAttachInfo
                    {
                        ProgramSec = "dbCONF_REPORTES",
                        IdSec = result,
                    };
                objLayoutInfo.ProgramSec = "dbCONF_REPORTES";
                objLayoutInfo.IdSec = result;
                objLayoutInfo.AttachDate = DateTime.Now;
                objLayoutInfo.FileName = "rpt_aud_products01_0_2.rpt";
                objLayoutInfo.FileData = rpt;
                objLayout.Save(objLayoutInfo);
            }
            return result;
        }
        /// <summary>
        /// Registers ReportePaper, an EXEC of SP_Audi_ReportesPaper with ten text prompts and the
        /// RPT_Paper14 layout. VerifyDefaultProceduresPaper installs the procedure that this text
        /// calls.
        /// </summary>
        public int getCreateReportPaper()
        {
            int result = 0;
            // Ten parameters, all bound by name, so the order of the prompts does not need to
            // follow the EXEC text.
            var sql = "EXEC [DBO].[SP_Audi_ReportesPaper] " +
                "@FHAINI=@FHAINI,@FHAFIN=@FHAFIN,@CampoFecha=@CampoFecha,@RFCBusqueda=@RFCBusqueda,@UUIDBusqueda=@UUIDBusqueda,@NumRegistroBusqueda=@NumRegistroBusqueda,@Tipo=@Tipo,@Usuario=@Usuario,@TIPOUUID=@TIPOUUID,@TIPOREGBUS=@TIPOREGBUS";
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "ReportePaper";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();
            infoReport.Name = ReportName;
            infoReport.Description = "ReportePaper";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = sql;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            var infoCriteria = new CLS_ReportQuestionInfo();
            // None of these prompts sets Obligatorio, so each one keeps the default of
            // CLS_ReportQuestionInfo. The dates are entered as TEXTO, not FECHA.
            infoCriteria.FilterName = "@FHAINI";
            infoCriteria.FilterPrompt = "FechaInicio";
            infoCriteria.FieldType = "TEXTO";
            infoCriteria.CompareOperator = "=";
            infQuestions.Add(infoCriteria);
            // Each prompt gets a new object before its fields are set. Without that, the ten list
            // entries would share one instance holding only the last prompt's values.
            infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@FHAFIN";
            infoCriteria.FilterPrompt = "FechaFin";
            infoCriteria.FieldType = "TEXTO";
            infoCriteria.CompareOperator = "=";
            infQuestions.Add(infoCriteria);
            infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@CampoFecha";
            infoCriteria.FilterPrompt = "CampoFecha";
            infoCriteria.FieldType = "TEXTO";
            infoCriteria.CompareOperator = "=";
            infQuestions.Add(infoCriteria);
            infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@RFCBusqueda";
            infoCriteria.FilterPrompt = "RFC";
            infoCriteria.FieldType = "TEXTO";
            infoCriteria.CompareOperator = "=";
            infQuestions.Add(infoCriteria);
            infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@UUIDBusqueda";
            infoCriteria.FilterPrompt = "UUID";
            infoCriteria.FieldType = "TEXTO";
            infoCriteria.CompareOperator = "=";
            infQuestions.Add(infoCriteria);
            infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@NumRegistroBusqueda";
            infoCriteria.FilterPrompt = "NumRegistroBusqueda";
            infoCriteria.FieldType = "TEXTO";
            infoCriteria.CompareOperator = "=";
            infQuestions.Add(infoCriteria);
            infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@Tipo";
            infoCriteria.FilterPrompt = "TipoReporte";
            infoCriteria.FieldType = "TEXTO";
            infoCriteria.CompareOperator = "=";
            infQuestions.Add(infoCriteria);
            infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@Usuario";
            infoCriteria.FilterPrompt = "NombreUsuario";
            infoCriteria.FieldType = "TEXTO";
            infoCriteria.CompareOperator = "=";
            infQuestions.Add(infoCriteria);
            infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@TIPOUUID";
            infoCriteria.FilterPrompt = "TipoUUID";
            infoCriteria.FieldType = "TEXTO";
            infoCriteria.CompareOperator = "=";
            infQuestions.Add(infoCriteria);
            infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@TIPOREGBUS";
            infoCriteria.FilterPrompt = "TipoNumeroReferencia";
            infoCriteria.FieldType = "TEXTO";
            infoCriteria.CompareOperator = "=";
            infQuestions.Add(infoCriteria);
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;
            if (infoReport.ActualizarPorChk)
            {
                // The stored file name keeps the resource's 14 suffix: RPT_Paper14.rpt.
                var rpt = global::AuditaNETCoreCalmera.Properties.Resources.RPT_Paper14;
                CLS_FileAttach objLayout = new CLS_FileAttach();
                var objLayoutInfo = objLayout.GetFileAttach("dbCONF_REPORTES", result);
                if (objLayoutInfo is null || objLayoutInfo.Id <= 0)
                    objLayoutInfo = new CLS_FileAttachInfo
                    {
                        ProgramSec = "dbCONF_REPORTES",
                        IdSec = result,
                    };
                objLayoutInfo.ProgramSec = "dbCONF_REPORTES";
                objLayoutInfo.IdSec = result;
                objLayoutInfo.AttachDate = DateTime.Now;
                objLayoutInfo.FileName = "RPT_Paper14.rpt";
                objLayoutInfo.FileData = rpt;
                objLayout.Save(objLayoutInfo);
            }
            return result;
        }
        /// <summary>
        /// Installs SP_Audi_ReportesPaper from the Get_ReportePaper script after putting in the
        /// payment and master table names. It uses the same check-and-swap steps as
        /// VerifyDefaultProcedures but is a separate call, so running one does not install the
        /// other's procedures.
        /// </summary>
        public void VerifyDefaultProceduresPaper()
        {
            // Five logical names are resolved before any text changes. A null or empty result
            // removes its token from the script.
            CLS_MAESTRA lkptb = new CLS_MAESTRA();
            string PagoDocRel = lkptb.GetHeaderTableName("ComplementosPagosDoctoRelacionadoSAT");
            string PagoPago = lkptb.GetHeaderTableName("ComplementosPagosPagoSAT");
            string gMaestraSAT = lkptb.GetHeaderTableName("gMaestraSAT");
            string MaestraSAP = lkptb.GetHeaderTableName("MaestraSAP");
            string MaestraB2B = lkptb.GetHeaderTableName("MaestraB2B");
            string sScriptp = "";

            // gMaestraSAT is substituted first. The later tokens (DocRel, PagosPago,
            // TEMP_B2BPaper, TEMP_MaestraPaper) are plain substrings too, so each replacement also
            // hits any longer identifier that contains the token.
            sScriptp = global::AuditaNETCoreCalmera.Properties.Resources.Get_ReportePaper.Replace("gMaestraSAT", gMaestraSAT);
            sScriptp = sScriptp.Replace("DocRel", PagoDocRel);
            sScriptp = sScriptp.Replace("PagosPago", PagoPago);
            sScriptp = sScriptp.Replace("TEMP_B2BPaper", MaestraB2B);
            sScriptp = sScriptp.Replace("TEMP_MaestraPaper", MaestraSAP);
            // ReportePaper's stored EXEC text calls this same procedure name, so the two have to
            // be renamed together.
            if (verifyIfStoredExists("SP_Audi_ReportesPaper"))
                sScriptp = sScriptp.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
            // There is no try or catch here. A failure surfaces as whatever
            // SqlHelper.ExecuteNonQuery throws, without the method-name prefix that the
            // advanced-search installers add.
            SqlHelper.ExecuteNonQuery(sScriptp, this.ConnectionString);
        }
        public void VerifyDefaultProcedurePaper02()
        {
        }
        /// <summary>
        /// Keeps usp_TruncateTable present and current, using the same CREATE-or-ALTER swap as
        /// above.
        /// </summary>
        public void VerifyTruncateTableSP()
        {
            // The script is used as stored, with no table names put into it.
            string truncateTableScript = global::AuditaNETCoreCalmera.Properties.Resources.usp_TruncateTable;
            if (verifyIfStoredExists(TruncateTableSpName))
                truncateTableScript = truncateTableScript.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
            // Can run at every start-up. The second and later runs send ALTER, which refreshes the
            // procedure text from the resource.
            SqlHelper.ExecuteNonQuery(truncateTableScript, this.ConnectionString);
        }
        /// <summary>
        /// Registers the process under UpdatePaymentIdReportName with a start prompt and an end
        /// prompt. No layout is attached.
        /// </summary>
        public int GetOrCreateUpdatePaymentId()
        {
            int result = 0;
            CLS_MAESTRA lkptb = new CLS_MAESTRA();
            // A data-correction process stored as a report definition. It runs through the report
            // engine with two mandatory dates.
            string SQLHex = global::AuditaNETCoreCalmera.Properties.Resources.scr_CorreccionPagosId;
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = UpdatePaymentIdReportName;
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();
            infoReport.Name = ReportName;
            infoReport.Description = "Proceso para corregir los Ids de Pagos.";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = SQLHex;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            // These two dates use "=" instead of the >= and <= pair of the sales reports. The
            // values go straight to the script's own @FHA_ALTA_ parameters.
            infoCriteria.FilterName = "@FHA_ALTA_INIPARAM";
            infoCriteria.FilterPrompt = "Fecha Inicial";
            infoCriteria.FieldType = "FECHA";
            infoCriteria.CompareOperator = "=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);

            CLS_ReportQuestionInfo infoCriteria1 = new CLS_ReportQuestionInfo();
            infoCriteria1.FilterName = "@FHA_ALTA_FINPARAM";
            infoCriteria1.FilterPrompt = "Fecha Final";
            infoCriteria1.FieldType = "FECHA";
            infoCriteria1.CompareOperator = "=";
            infoCriteria1.Obligatorio = true;
            infQuestions.Add(infoCriteria1);
            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;
            return result;
        }

        /// <summary>
        /// Third audit variant, with the same four prompts as AuditaNet_Auditoria over
        /// scr_Auditar3, into which six physical table names are put.
        /// </summary>
        public int GetOrCreateReporteAuditoria3()
        {
            int result = 0;
            CLS_MAESTRA lkptb = new CLS_MAESTRA();
            string MaestraSAT = lkptb.GetHeaderTableName("gMaestraSAT");
            string MaestraNPR = lkptb.GetHeaderTableName("gMaestra");
            // Six lookups, one for each token in scr_Auditar3. For example, if gRecibos resolves
            // to T_REC, every @gRecibos@ in the script becomes T_REC.
            string RecibosNPR = lkptb.GetHeaderTableName("gRecibos");
            string RecibosSAT = lkptb.GetHeaderTableName("gRecibosSAT");
            string ComprobanteNPR = lkptb.GetHeaderTableName("gComprobanteENC");
            string ComprobanteSAT = lkptb.GetHeaderTableName("gComprobanteSATENC");
            // Replacement order matters. "@gMaestraSAT@" and "@gComprobanteSATENC@" are safe
            // because of their closing @. "@gRecibos@" is replaced last, after "@gRecibosSAT@", so
            // no partly rewritten token is left.
            string SQLHex = global::AuditaNETCoreCalmera.Properties.Resources.scr_Auditar3.Replace("@gMaestraSAT@", MaestraSAT)
                .Replace("@gMaestra@", MaestraNPR).Replace("@gComprobanteSATENC@", ComprobanteSAT)
                .Replace("@gRecibosSAT@", RecibosSAT).Replace("@gComprobanteENC@", ComprobanteNPR).Replace("@gRecibos@", RecibosNPR);
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "AuditaNet_Auditoria3";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
            {
                infoReport = new CLS_ReportInfo();
            }
            infoReport.Name = ReportName;
            infoReport.Description = "Reporte principal de auditoria de comprobantes 3.";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = SQLHex;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@ANIO";
            infoCriteria.FilterPrompt = "Año";
            infoCriteria.FieldType = "NUMERO";
            infoCriteria.CompareOperator = "=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);

            CLS_ReportQuestionInfo infoCriteria1 = new CLS_ReportQuestionInfo();
            infoCriteria1.FilterName = "@MES";
            infoCriteria1.FilterPrompt = "Mes";
            infoCriteria1.FieldType = "NUMERO";
            infoCriteria1.CompareOperator = "=";
            infoCriteria1.Obligatorio = true;
            infQuestions.Add(infoCriteria1);

            CLS_ReportQuestionInfo infoCriteria4 = new CLS_ReportQuestionInfo();
            infoCriteria4.FilterName = "@PORFECHATIMBRADO";
            infoCriteria4.FilterPrompt = "Por Fecha de Timbrado";
            infoCriteria4.FieldType = "NUMERO";
            infoCriteria4.CompareOperator = "=";
            infoCriteria4.Obligatorio = true;
            infQuestions.Add(infoCriteria4);

            CLS_ReportQuestionInfo infoCriteria2 = new CLS_ReportQuestionInfo();
            infoCriteria2.FilterName = "@ORIGEN";
            infoCriteria2.FilterPrompt = "Origen";
            infoCriteria2.FieldType = "TEXTO";
            infoCriteria2.CompareOperator = "=";
            infoCriteria2.Obligatorio = true;
            infQuestions.Add(infoCriteria2);

            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;
            return result;
        }

        public int getOrCreateReportBitacoraModificaciones()
        {
            int result = 0;

            return result;
        }

        public int getOrCreateReportBitacoraExclusiones()
        {
            int result = 0;

            return result;
        }

        /// <summary>
        /// Audit variant over scr_Auditar_FenreVik with the same four prompts as
        /// AuditaNet_Auditoria. Besides both master tables, it puts in the physical name of the
        /// gMaestraObservaciones table.
        /// </summary>
        public int GetOrCreateReporteAuditoriaFenreVik()
        {
            int result = 0;
            CLS_MAESTRA lkptb = new CLS_MAESTRA();
            string MaestraSAT = lkptb.GetHeaderTableName("gMaestraSAT");
            string MaestraNPR = lkptb.GetHeaderTableName("gMaestra");
            // The logical table name comes from the TB enum. The same enum text is also put into
            // the script as a plain value.
            string gMaestraObservaciones = lkptb.GetHeaderTableName(TB.gMaestraObservaciones.ToString());
            // @Observ_gMaestra is replaced before @Observ. In the other order, the shorter token
            // would take the start of the longer one and leave "_gMaestra" after the plain value.
            string SQLHex = global::AuditaNETCoreCalmera.Properties.Resources.scr_Auditar_FenreVik.Replace("@gMaestraSAT@", MaestraSAT)
                .Replace("@gMaestra@", MaestraNPR).Replace("@Observ_gMaestra", gMaestraObservaciones).Replace("@Observ", TB.gMaestraObservaciones.ToString());
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "AuditaNet_Auditoria_FenreVik";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
            {
                infoReport = new CLS_ReportInfo();
            }
            infoReport.Name = ReportName;
            infoReport.Description = "Reporte principal de auditoria de comprobantes fenreVik.";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = SQLHex;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            infoCriteria.FilterName = "@ANIO";
            infoCriteria.FilterPrompt = "Año";
            infoCriteria.FieldType = "NUMERO";
            infoCriteria.CompareOperator = "=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);

            CLS_ReportQuestionInfo infoCriteria1 = new CLS_ReportQuestionInfo();
            infoCriteria1.FilterName = "@MES";
            infoCriteria1.FilterPrompt = "Mes";
            infoCriteria1.FieldType = "NUMERO";
            infoCriteria1.CompareOperator = "=";
            infoCriteria1.Obligatorio = true;
            infQuestions.Add(infoCriteria1);

            CLS_ReportQuestionInfo infoCriteria4 = new CLS_ReportQuestionInfo();
            infoCriteria4.FilterName = "@PORFECHATIMBRADO";
            infoCriteria4.FilterPrompt = "Por Fecha de Timbrado";
            infoCriteria4.FieldType = "NUMERO";
            infoCriteria4.CompareOperator = "=";
            infoCriteria4.Obligatorio = true;
            infQuestions.Add(infoCriteria4);

            CLS_ReportQuestionInfo infoCriteria2 = new CLS_ReportQuestionInfo();
            infoCriteria2.FilterName = "@ORIGEN";
            infoCriteria2.FilterPrompt = "Origen";
            infoCriteria2.FieldType = "TEXTO";
            infoCriteria2.CompareOperator = "=";
            infoCriteria2.Obligatorio = true;
            infQuestions.Add(infoCriteria2);

            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;
            return result;
        }

        /// <summary>
        /// Registers Comprobantes_Con_Detalle_SAT with a required date range, origin and type keys
        /// backed by lookup helps, and two RFC keys. Its script receives four physical table names.
        /// </summary>
        public int GetOrCreateReporteComprobantesDetalladoSAT()
        {
            int result = 0;
            CLS_MAESTRA lkptb = new CLS_MAESTRA();
            string MaestraSAT = lkptb.GetHeaderTableName("gMaestraSAT");
            string ComprobanteSAT = lkptb.GetHeaderTableName("gComprobanteSATENC");
            // Uses GetDetailTableName with the same logical name as the header lookup above. This
            // is the pair that VerifyDefaultProcedures resolves into ComprobanteENC and
            // ComprobanteDET.
            string ComprobanteSATDET = lkptb.GetDetailTableName("gComprobanteSATENC");
            string PagosPagoSAT = lkptb.GetHeaderTableName("ComplementosPagosPagoSAT");
            // The upper-case tokens are replaced in order. GCOMPROBANTESATENC and
            // GCOMPROBANTESATDET differ only in their suffix, so neither one matches the other.
            string SQLHex = global::AuditaNETCoreCalmera.Properties.Resources.scr_ComprobantesDetalladoSAT.Replace("GMAESTRASAT", MaestraSAT).Replace("GCOMPROBANTESATENC", ComprobanteSAT)
                .Replace("GCOMPROBANTESATDET", ComprobanteSATDET).Replace("COMPLEMENTOSPAGOSPAGOSAT", PagosPagoSAT);
            CLS_ReportBAL bal = new CLS_ReportBAL();
            String ReportName = "Comprobantes_Con_Detalle_SAT";
            CLS_ReportInfo infoReport = bal.GetReport(ReportName);
            if (infoReport is null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();
            infoReport.Name = ReportName;
            infoReport.Description = "Reporte con detalles SAT";
            infoReport.ReportType = CLS_ReportInfo.eReportType.ReportaDiseniado;
            infoReport.SQLStatement = SQLHex;
            List<CLS_ReportQuestionInfo> infQuestions = new List<CLS_ReportQuestionInfo>();
            CLS_ReportQuestionInfo infoCriteria = new CLS_ReportQuestionInfo();
            // Here the dates use >= and <= like the sales reports, and the captions are upper
            // case.
            infoCriteria.FilterName = "@FHAINI";
            infoCriteria.FilterPrompt = "FECHA INICIO";
            infoCriteria.FieldType = "FECHA";
            infoCriteria.CompareOperator = ">=";
            infoCriteria.Obligatorio = true;
            infQuestions.Add(infoCriteria);

            CLS_ReportQuestionInfo infoCriteria1 = new CLS_ReportQuestionInfo();
            infoCriteria1.FilterName = "@FHAFIN";
            infoCriteria1.FilterPrompt = "FECHA FINAL";
            infoCriteria1.FieldType = "FECHA";
            infoCriteria1.CompareOperator = "<=";
            infoCriteria1.Obligatorio = true;
            infQuestions.Add(infoCriteria1);

            CLS_ReportQuestionInfo infoCriteria2 = new CLS_ReportQuestionInfo();
            infoCriteria2.FilterName = "@ORIGEN";
            infoCriteria2.FilterPrompt = "ORIGEN";
            infoCriteria2.FieldType = "CLAVE";
            // This origin help comes from CLS_gOrigen.GetOrCreateHelp, not from this class's
            // GetOrCreateReportHelp used by the product reports. Whether the two return the same
            // help id depends on that class.
            infoCriteria2.CompareOperator = "=";
            // Origin and type prompts get lookup helps that are created on demand. The emitter and
            // receiver RFC prompts are optional.
            infoCriteria2.HelpId = new CLS_gOrigen().GetOrCreateHelp();
            infoCriteria2.Obligatorio = true;
            infQuestions.Add(infoCriteria2);

            CLS_ReportQuestionInfo infoCriteria3 = new CLS_ReportQuestionInfo();
            infoCriteria3.FilterName = "@TIPO";
            infoCriteria3.FilterPrompt = "TIPO";
            infoCriteria3.FieldType = "CLAVE";
            infoCriteria3.CompareOperator = "=";
            // Like the origin help, the type help is resolved on every call and before the flag
            // check, so getting it does not depend on the report being saved.
            infoCriteria3.HelpId = new CLS_gTipoComprobante().GetOrCreateHelp();
            infoCriteria3.Obligatorio = true;
            infQuestions.Add(infoCriteria3);

            CLS_ReportQuestionInfo infoCriteria4 = new CLS_ReportQuestionInfo();
            infoCriteria4.FilterName = "@RFC_EMISOR";
            infoCriteria4.FilterPrompt = "EMISOR";
            infoCriteria4.FieldType = "CLAVE";
            infoCriteria4.CompareOperator = "=";
            infoCriteria4.Obligatorio = false;
            infQuestions.Add(infoCriteria4);

            CLS_ReportQuestionInfo infoCriteria5 = new CLS_ReportQuestionInfo();
            infoCriteria5.FilterName = "@RFC_RECEPTOR";
            infoCriteria5.FilterPrompt = "RECEPTOR";
            infoCriteria5.FieldType = "CLAVE";
            infoCriteria5.CompareOperator = "=";
            infoCriteria5.Obligatorio = false;
            infQuestions.Add(infoCriteria5);

            if (infoReport.ActualizarPorChk)
                result = bal.Save(infoReport, infQuestions);
            if (infoReport.Id > 0)
                result = infoReport.Id;
            return result;
        }
        /// <summary>
        /// The procedure depends on a table. When the procedure is missing, the table script runs
        /// first and the procedure is created after it. When the procedure exists, only an ALTER is
        /// run, and the table is assumed to be there already.
        /// </summary>
        public void VerifyBusquedaAvanzadaCalmeraSP()
        {
            // The check and the chosen path run inside one try. Failures from the existence check,
            // the table script or the procedure script all reach the same catch.
            try
            {
                string LocalScript = "";
                // Branches on the constant BusquedaAvanzadaCALMERA. The path for an existing
                // procedure skips the table script entirely.
                if (verifyIfStoredExists(BusquedaAvanzadaCALMERA))
                {
                    LocalScript = global::AuditaNETCoreCalmera.Properties.Resources.usp_RPT_BUSQUEDAAVANZADATRISA;
                    LocalScript = LocalScript.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
                    SqlHelper.ExecuteNonQuery(LocalScript, this.ConnectionString);
                }
                else
                {
                    // The table script runs on its own connection before the procedure is created.
                    // If it fails, the catch below reports it and the procedure is not created.
                    LocalScript = global::AuditaNETCoreCalmera.Properties.Resources.SP_CreaTabla;
                    // Unlike the procedure scripts, the table script runs through a direct
                    // SqlCommand on its own connection. The using block disposes that connection
                    // even when ExecuteNonQuery throws.
                    using (SqlConnection DbConnection = new SqlConnection(ConnectionString))
                    {
                        SqlCommand dbCommand = new SqlCommand(LocalScript, DbConnection);
                        dbCommand.Connection.Open();
                        dbCommand.ExecuteNonQuery();
                        dbCommand.Connection.Close();
                    }
                    // The CREATE text runs unchanged, because this branch is taken only when the
                    // existence check found no object with the name.
                    LocalScript = global::AuditaNETCoreCalmera.Properties.Resources.usp_RPT_BUSQUEDAAVANZADATRISA;
                    SqlHelper.ExecuteNonQuery(LocalScript, this.ConnectionString);
                }
            }
            catch (Exception e)
            {
                // Prefixes the method name. Only the message of the original error is kept.
                throw new Exception($"VerifyBusquedaAvanzadaCalmeraSP: {e.Message}");
            }
        }
        /// <summary>
        /// Same branches as VerifyBusquedaAvanzadaCalmeraSP, with BusquedaAvanzadaTRISAGUARDATA as
        /// the checked name, SP_CreaTablaG as the table script and
        /// usp_RPT_BUSQUEDAAVANZADATRISAGUARDATA as the procedure.
        /// </summary>
        public void VerifyBusquedaAvanzadaCalmeraGuardataSP()
        {
            try
            {
                string LocalScript = "";
                if (verifyIfStoredExists(BusquedaAvanzadaTRISAGUARDATA))
                {
                    LocalScript = global::AuditaNETCoreCalmera.Properties.Resources.usp_RPT_BUSQUEDAAVANZADATRISAGUARDATA;
                    LocalScript = LocalScript.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
                    SqlHelper.ExecuteNonQuery(LocalScript, this.ConnectionString);
                }
                else
                {
                    // This is the same table-then-procedure order as above, using the table script
                    // for this procedure.
                    LocalScript = global::AuditaNETCoreCalmera.Properties.Resources.SP_CreaTablaG;
                    // SP_CreaTablaG runs only on the branch where the procedure is missing. Calls
                    // made after the procedure exists do not run it again.
                    using (SqlConnection DbConnection = new SqlConnection(ConnectionString))
                    {
                        SqlCommand dbCommand = new SqlCommand(LocalScript, DbConnection);
                        dbCommand.Connection.Open();
                        dbCommand.ExecuteNonQuery();
                        dbCommand.Connection.Close();
                    }
                    LocalScript = global::AuditaNETCoreCalmera.Properties.Resources.usp_RPT_BUSQUEDAAVANZADATRISAGUARDATA;
                    SqlHelper.ExecuteNonQuery(LocalScript, this.ConnectionString);
                }
            }
            catch (Exception e)
            {
                // Prefixes this method's name, so a caller can tell which of the two
                // advanced-search installers failed. The original exception is not attached.
                throw new Exception($"VerifyBusquedaAvanzadaCalmeraGuardataSP: {e.Message}");
            }
        }
        #endregion
    }
}
