/*
 * Checks the database objects and report definitions the business layer installs, working through
 * the query helpers inherited from BaseDatos. Each test calls an install or get-or-create method
 * twice, then reads the system and configuration tables directly. This shows that a second call
 * reuses or replaces what the first made, and never duplicates rows. Report checks fetch each
 * definition by name through CLS_ReportBAL and compare its SQL text and its filter questions, read
 * in ORDEN order.
 */
using System;
using System.Data;
using System.Linq;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNETCoreCalmera.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.GuardataCalmera.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.GuardataCalmera.Core.EntityObjects;
using Xunit;

namespace AuditaNETCalmera.Tests
{
    /// <summary>Procedimientos y funciones de la base, y el registro de los reportes por omision.</summary>
    public class ProcedimientosReportesTests : BaseDatos
    {
        /// <summary>
        /// Every name here must appear exactly once in sysobjects after installing twice, so a
        /// second run that created a copy, or dropped an object without recreating it, fails.
        /// </summary>
        private static readonly string[] Objetos =
        {
            "usp_AUDITANET_GET_COMPANY_INFO", "SP_AUD_GETIMPUESTOSXCOMPROBANTE", "RPT_USP_GetReciboAuditaNET", "RPT_USP_GetPercepcionesAuditaNET",
            "RPT_USP_GetDeduccionesAuditaNET", "RPT_USP_GetQRCode", "usp_RPT_GET_PAGOSSAT", "usp_RPT_GET_FACTURABYPAGOSSAT",
            "usp_RPT_GET_COMERCIOEXTERIORSAT", "usp_RPT_AuditanetRetenciones", "SP_BULKINSERTTOTABLES", "SP_Audi_ReportesPaper",
            "usp_TruncateTable", "FN_GETMONTH_NUMNAME", "FN_GETVALUECONVERTED"
        };

        /// <summary>
        /// Covers both procedure groups, the truncate procedure and the functions from the calmera
        /// master class, so one call installs every name in Objetos.
        /// </summary>
        private static void Instalar()
        {
            var l_Reportes = new CLS_Reports_BAL();
            l_Reportes.VerifyDefaultProcedures();
            l_Reportes.VerifyDefaultProceduresPaper();
            l_Reportes.VerifyTruncateTableSP();
            new CLS_gMaestraCalmeraBAL().VerifyDefaultFunctions();
        }

        /// <summary>
        /// Converts whatever the scalar query returns to int, so COUNT(*) results and ids compare
        /// directly with expected integers.
        /// </summary>
        private int Contar(string p_Sql, params object[] p_Parametros) => Convert.ToInt32(Escalar(p_Sql, p_Parametros));

        /// <summary>
        /// Returns the filter names of a report's questions in their ORDEN order, so assertions
        /// check both which questions exist and their sequence.
        /// </summary>
        private string[] Preguntas(int p_Id) => Tabla("SELECT FILTERNAME FROM dbCONF_REPORTES_PREG WHERE ID_REPORTE = @Id ORDER BY ORDEN", "@Id", p_Id)
            .Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray();

        [Fact]
        public void ProcedimientosYFunciones_SeCreanYEnLaSegundaCorridaSeAlteran()
        {
            Instalar();
            // The second call runs against objects that already exist; passing means that path
            // succeeds instead of failing on a duplicate name.
            Instalar();

            foreach (string l_Objeto in Objetos)
                Assert.Equal(1, Contar("SELECT COUNT(*) FROM sysobjects WHERE name = @Nombre", "@Nombre", l_Objeto));
            // With rate 17.5 and amount 100 in USD, the expected value is 100 × 17.5 = 1750,
            // negated for 'Egreso'; in MXN with 'Ingreso', the 100 comes back unchanged.
            Assert.Equal(-1750.0, Convert.ToDouble(Escalar("SELECT dbo.FN_GETVALUECONVERTED('Clientes', 'Egreso', 'USD', 17.5, 100)")));
            Assert.Equal(100.0, Convert.ToDouble(Escalar("SELECT dbo.FN_GETVALUECONVERTED('Clientes', 'Ingreso', 'MXN', 17.5, 100)")));
            // The function maps a month name, so 'marzo' gives "03-Marzo", while the numeric text
            // '03' falls to "99-INDEFINIDO".
            Assert.Equal("03-Marzo", Escalar("SELECT dbo.FN_GETMONTH_NUMNAME('marzo')"));
            Assert.Equal("99-INDEFINIDO", Escalar("SELECT dbo.FN_GETMONTH_NUMNAME('03')"));
        }

        [Fact]
        public void Reporte_SeGuardaConSuSQLSusPreguntasYConservaSuId()
        {
            var l_Reportes = new CLS_Reports_BAL();
            int l_Id = l_Reportes.GetOrCreateReporteAuditoria3();

            var l_Reporte = new CLS_ReportBAL().GetReport("AuditaNet_Auditoria3");
            Assert.Equal(l_Id, l_Reporte.Id);
            Assert.Contains("dbgMaestraSAT", l_Reporte.SQLStatement);
            // Both placeholders must be replaced in the saved SQL; the first resolves to the
            // dbgMaestraSAT table checked just above.
            Assert.DoesNotContain("@gMaestraSAT@", l_Reporte.SQLStatement);
            Assert.DoesNotContain("@gRecibos@", l_Reporte.SQLStatement);
            Assert.Equal(new[] { "@ANIO", "@MES", "@PORFECHATIMBRADO", "@ORIGEN" }, Preguntas(l_Id));

            // A repeated call must return the same id and keep one report row and its four
            // questions, not add a second set.
            Assert.Equal(l_Id, l_Reportes.GetOrCreateReporteAuditoria3());
            Assert.Equal(1, Contar("SELECT COUNT(*) FROM dbCONF_REPORTES WHERE NOMBRE = 'AuditaNet_Auditoria3'"));
            Assert.Equal(4, Preguntas(l_Id).Length);
        }

        [Fact]
        public void Reporte_ConActualizarPorChkApagadoSeQuedaComoEsta()
        {
            var l_Reportes = new CLS_Reports_BAL();
            int l_Id = l_Reportes.GetOrCreateReporteAuditoria3();
            // Turning off ACTUALIZARPORCHK and planting a marker SQL makes any rewrite by the next
            // call visible in the assertion below.
            Ejecutar("UPDATE dbCONF_REPORTES SET ACTUALIZARPORCHK = 0, SQLSTATEMENT = 'SELECT 1' WHERE ID = @Id", "@Id", l_Id);

            Assert.Equal(l_Id, l_Reportes.GetOrCreateReporteAuditoria3());
            Assert.Equal("SELECT 1", new CLS_ReportBAL().GetReport("AuditaNet_Auditoria3").SQLStatement);
        }

        [Fact]
        public void Reporte_ConFormatoGuardaUnSoloAdjuntoYLasAyudasSeCreanUnaVez()
        {
            var l_Reportes = new CLS_Reports_BAL();
            int l_Paper = l_Reportes.getCreateReportPaper();
            // The repeat call checks that the attached format file is stored once, not once per
            // call.
            l_Reportes.getCreateReportPaper();
            Assert.Equal("RPT_Paper14.rpt", Escalar("SELECT FILENAME FROM dbFILE_ATTACH WHERE PROGRAMSEC = 'dbCONF_REPORTES' AND IDSEC = @Id", "@Id", l_Paper));
            Assert.Equal(1, Contar("SELECT COUNT(*) FROM dbFILE_ATTACH WHERE IDSEC = @Id", "@Id", l_Paper));

            int l_Detalle = l_Reportes.GetOrCreateReporteComprobantesDetalladoSAT();
            l_Reportes.GetOrCreateReporteComprobantesDetalladoSAT();
            var l_Ayudas = Tabla("SELECT P.FILTERNAME, T.TABLENAME FROM dbCONF_REPORTES_PREG P INNER JOIN dbTAB_EST T ON T.ID = P.HELPID WHERE P.ID_REPORTE = @Id ORDER BY P.ORDEN", "@Id", l_Detalle);
            // Each question's HELPID must join to the help table named here, in question order.
            Assert.Equal(new[] { "@ORIGEN:dbgOrigen", "@TIPO:dbgTipoComprobante" }, l_Ayudas.Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1]));
            // Two rows after two calls means the helps are reused by the second call rather than
            // inserted again.
            Assert.Equal(2, Contar("SELECT COUNT(*) FROM dbTAB_EST"));
            Assert.DoesNotContain("GCOMPROBANTESATDET", new CLS_ReportBAL().GetReport("Comprobantes_Con_Detalle_SAT").SQLStatement);
        }

        [Fact]
        public void CuboDeProductos_SeCreaUnaVezConSuReporteYSuFormato()
        {
            var l_Reportes = new CLS_Reports_BAL();
            l_Reportes.CreateProductsCube();
            l_Reportes.CreateProductsCube();

            var l_Cubo = Tabla("SELECT ID, REPORTSOURCEID FROM dbOLAP_CUBES WHERE NAME = 'ResumenAnualProductos'");
            Assert.Equal(1, l_Cubo.Rows.Count);
            // Selecting the ID back by itself yields the same value only when that report row
            // exists, tying the cube to a real report.
            Assert.Equal(Contar("SELECT ID FROM dbCONF_REPORTES WHERE ID = @Id", "@Id", l_Cubo.Rows[0]["REPORTSOURCEID"]), (int)l_Cubo.Rows[0]["REPORTSOURCEID"]);
            Assert.Equal(1, Contar("SELECT COUNT(*) FROM dbFILE_ATTACH WHERE PROGRAMSEC = 'OlapCubeLayout' AND IDSEC = @Id", "@Id", l_Cubo.Rows[0]["ID"]));
        }

        [Fact]
        public void ReporteDeNominaExcel_UnoPorSateliteSobreSusLibros()
        {
            var l_Maestra = new CLS_gMaestraCalmeraBAL();
            // Satellites 0 and 1 each produce their own report: Guardata_NomiExcel reads
            // dbgMaestra and AuditaNET_NomiExcel reads dbgMaestraSAT, as asserted below.
            l_Maestra.GetOrCreateGetGenericGetNominaExcel(0, new CLS_gMaestraCalmeraInfo.FieldNames(), new CLS_gComprobanteInfo.FieldNames(), new CLS_ReciboInfo.FieldNames());
            l_Maestra.GetOrCreateGetGenericGetNominaExcel(1, new CLS_gMaestraCalmeraInfo.FieldNames(), new CLS_gComprobanteInfo.FieldNames(), new CLS_ReciboInfo.FieldNames());
            int l_Calmera = l_Maestra.GetOrCreateReportInfoCalmera();

            var l_Reportes = new CLS_ReportBAL();
            Assert.Contains("FROM [dbgMaestra] M", l_Reportes.GetReport("Guardata_NomiExcel").SQLStatement);
            Assert.Contains("FROM [dbgMaestraSAT] M", l_Reportes.GetReport("AuditaNET_NomiExcel").SQLStatement);
            // Only the Guardata report's questions are checked here, as the date range @FECHA_I
            // then @FECHA_F.
            Assert.Equal(new[] { "@FECHA_I", "@FECHA_F" }, Preguntas(l_Reportes.GetReport("Guardata_NomiExcel").Id));
            Assert.Contains("FROM dbTablaCalmera", l_Reportes.GetReport("scr_InfoImportCalmera").SQLStatement);
            Assert.Equal(new[] { "@FHAINI", "@FHAFIN" }, Preguntas(l_Calmera));
        }
    }
}
