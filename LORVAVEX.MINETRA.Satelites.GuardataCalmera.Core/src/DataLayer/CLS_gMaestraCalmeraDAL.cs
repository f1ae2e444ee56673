/*
 * Builds, without running it, the SQL text for the payroll Excel report. The satellite number
 * picks the Guardata or SAT books, and CLS_MAESTRA resolves their physical header tables through
 * ConnectionString. The field-name objects supply each column, so the same query serves both sets
 * of books. The caller must bind @FECHA_I and @FECHA_F when executing it.
 */
using System.Text;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.GuardataCalmera.Core.EntityObjects;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.GuardataCalmera.Core.DataLayer
{
    public class CLS_gMaestraCalmeraDAL
    {
        /// <summary>
        /// Defaults to the system connection; set it before calling GetNominaExcel to resolve table
        /// names in another database.
        /// </summary>
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

        /// <summary>
        /// SQL del reporte de nomina en Excel: un renglon por recibo timbrado entre @FECHA_I y
        /// @FECHA_F, con los datos del documento, del comprobante y del recibo. El satelite 0 lee
        /// los libros de Guardata; cualquier otro, los del SAT.
        /// </summary>
        public string GetNominaExcel(int Satellite, CLS_gMaestraCalmeraInfo.FieldNames FieldsMaestra, CLS_gComprobanteInfo.FieldNames FieldsComprobante, CLS_ReciboInfo.FieldNames FieldsRecibo)
        {
            var l_Maestra = new CLS_MAESTRA { ConnectionString = ConnectionString };
            // Only 0 selects the Guardata books; 1, 2 or any other value selects the SAT ones.
            string l_TablaMaestra = l_Maestra.GetHeaderTableName(Satellite == 0 ? "gMaestra" : "gMaestraSAT");
            string l_TablaComprobante = l_Maestra.GetHeaderTableName(Satellite == 0 ? "gComprobanteENC" : "gComprobanteSATENC");
            string l_TablaRecibo = l_Maestra.GetHeaderTableName(Satellite == 0 ? "gRecibos" : "gRecibosSAT");

            StringBuilder SQL = new StringBuilder();
            SQL.AppendLine("SELECT");
            SQL.AppendFormat("M.[{0}] AS UUID, M.[{1}] AS RFC_PATRON, M.[{2}] AS RFC_EMPLEADO, M.[{3}] AS EMPLEADO,", FieldsMaestra.uuid, FieldsMaestra.RFCEmisor, FieldsMaestra.RFCReceptor, FieldsMaestra.RazonSocialReceptor).AppendLine();
            SQL.AppendFormat("M.[{0}] AS FECHA_TIMBRADO, M.[{1}] AS TIPO_NOMINA, M.[{2}] AS PERIODICIDAD,", FieldsMaestra.FechaTimbrado, FieldsMaestra.TipoNomina, FieldsMaestra.PeriodicidadPago).AppendLine();
            SQL.AppendFormat("C.[{0}] AS SERIE, C.[{1}] AS FOLIO, C.[{2}] AS SUBTOTAL, C.[{3}] AS DESCUENTO, C.[{4}] AS TOTAL,", FieldsComprobante.Serie, FieldsComprobante.Folio, FieldsComprobante.SubTotal, FieldsComprobante.Descuento, FieldsComprobante.Total).AppendLine();
            SQL.AppendFormat("R.[{0}] AS NUM_EMPLEADO, R.[{1}] AS CURP, R.[{2}] AS NSS, R.[{3}] AS DEPARTAMENTO, R.[{4}] AS PUESTO,", FieldsRecibo.NumEmpleado, FieldsRecibo.Curp, FieldsRecibo.NumSeguridadSocial, FieldsRecibo.Departamento, FieldsRecibo.Puesto).AppendLine();
            SQL.AppendFormat("R.[{0}] AS FECHA_PAGO, R.[{1}] AS FECHA_INICIAL, R.[{2}] AS FECHA_FINAL, R.[{3}] AS DIAS_PAGADOS,", FieldsRecibo.FechaPago, FieldsRecibo.FechaInicialPago, FieldsRecibo.FechaFinalPago, FieldsRecibo.NumDiasPagados).AppendLine();
            SQL.AppendFormat("R.[{0}] AS PERCEPCIONES, R.[{1}] AS DEDUCCIONES, R.[{2}] AS OTROS_PAGOS", FieldsRecibo.TotalPercepciones, FieldsRecibo.TotalDeducciones, FieldsRecibo.TotalOtrosPagos).AppendLine();
            SQL.AppendFormat("FROM [{0}] M", l_TablaMaestra).AppendLine();
            // The inner join drops documents without a payroll receipt, and a document with two
            // receipt rows appears twice.
            SQL.AppendFormat("INNER JOIN [{0}] R ON R.[{1}] = M.ID", l_TablaRecibo, FieldsRecibo.IdMaestra).AppendLine();
            // The left join keeps receipts whose document has no comprobante row; SERIE through
            // TOTAL then come back null.
            SQL.AppendFormat("LEFT JOIN [{0}] C ON C.[{1}] = M.ID", l_TablaComprobante, FieldsComprobante.IdMaestra).AppendLine();
            // BETWEEN includes both ends, so a stamp exactly at @FECHA_F is still reported.
            SQL.AppendFormat("WHERE M.[{0}] BETWEEN @FECHA_I AND @FECHA_F", FieldsMaestra.FechaTimbrado).AppendLine();
            // Rows are sorted by stamp date and, within the same date, by employee number.
            SQL.AppendFormat("ORDER BY M.[{0}], R.[{1}]", FieldsMaestra.FechaTimbrado, FieldsRecibo.NumEmpleado);
            return SQL.ToString();
        }
    }
}
