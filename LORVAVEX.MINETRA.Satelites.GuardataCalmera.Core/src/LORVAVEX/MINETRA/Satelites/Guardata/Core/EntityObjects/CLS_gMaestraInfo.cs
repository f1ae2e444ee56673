/*
 * Holds one master document as loaded by the master reader and edited from search, with a nested
 * set of column names that SQL-building code uses instead of literals. Property names and column
 * names do not always match, so FieldNames is the mapping to consult: Año is stored in Anio,
 * TipoDeCambio in TipoCambio and VersionCFDI in Version. The Calmera view inherits this class to
 * share the same names.
 */
using System;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects
{
    /// <summary>
    /// Documento de la maestra (gMaestra): un CFDI con sus datos de auditoria.
    /// </summary>
    public class CLS_gMaestraInfo
    {
        public int ID { get; set; }
        /// <summary>
        /// GetGenericXML uses this as its lookup key.
        /// </summary>
        public string uuid { get; set; }
        /// <summary>
        /// Loaded from the Anio column; it is 0 when that column is NULL.
        /// </summary>
        public int Año { get; set; }
        /// <summary>Nombre del mes al que se asigna el documento (Enero, Febrero...).</summary>
        public string Mes { get; set; }
        public string Origen { get; set; }
        public string TipoComprobante { get; set; }
        public string VersionCFDI { get; set; }
        public string Serie { get; set; }
        public string Folio { get; set; }
        public string RFCEmisor { get; set; }
        public string RazonSocialEmisor { get; set; }
        public string RFCReceptor { get; set; }
        public string Moneda { get; set; }
        /// <summary>
        /// This and Total load as 0 when their column is NULL, which looks the same as a real zero.
        /// </summary>
        public double TipoDeCambio { get; set; }
        public double Total { get; set; }
        /// <summary>
        /// A NULL Cancelado column loads as false.
        /// </summary>
        public bool Cancelado { get; set; }
        public string Informacion { get; set; }
        /// <summary>
        /// The master reader does not fill it, so after loading it holds DateTime.MinValue.
        /// </summary>
        public DateTime FechaCambioEstatus { get; set; }
        public string AcuseCancelado { get; set; }
        /// <summary>
        /// 0 means none: Save writes 0 or less as NULL, and loading turns NULL back into 0; IdPDF
        /// follows the same rule.
        /// </summary>
        public int AgrupacionId { get; set; }
        public int IdPDF { get; set; }
        public string XML { get; set; }
        /// <summary>Los importes ya estan en moneda nacional.</summary>
        public bool SeConvirtioMXN { get; set; }

        /// <summary>
        /// Nombres de las columnas de la maestra; la busqueda los muestra en mayusculas.
        /// </summary>
        public class FieldNames
        {
            /// <summary>
            /// The properties are fixed and not virtual, so using a different column name means
            /// changing the string here.
            /// </summary>
            public string uuid { get; } = "UUID";
            public string Año { get; } = "Anio";
            public string Mes { get; } = "Mes";
            public string Origen { get; } = "Origen";
            public string TipoComprobante { get; } = "TipoComprobante";
            public string Version { get; } = "Version";
            public string Serie { get; } = "Serie";
            public string Folio { get; } = "Folio";
            public string FechaFacturacion { get; } = "FechaFacturacion";
            public string FechaTimbrado { get; } = "FechaTimbrado";
            public string FechaPago { get; } = "FechaPago";
            public string FechaGeneracionPoliza { get; } = "FechaGeneracionPoliza";
            public string RFCEmisor { get; } = "RFCEmisor";
            public string RazonSocialEmisor { get; } = "RazonSocialEmisor";
            public string RFCReceptor { get; } = "RFCReceptor";
            public string RazonSocialReceptor { get; } = "RazonSocialReceptor";
            public string Moneda { get; } = "Moneda";
            public string TipoDeCambio { get; } = "TipoCambio";
            public string Subtotal { get; } = "Subtotal";
            public string Descuento { get; } = "Descuento";
            public string Iva { get; } = "Iva";
            public string ISHPorcentaje { get; } = "ISHPorcentaje";
            public string ISHImporte { get; } = "ISHImporte";
            public string Total { get; } = "Total";
            public string MontoPago { get; } = "MontoPago";
            public string FormaDePago { get; } = "FormaDePago";
            public string MetodoDePago { get; } = "MetodoDePago";
            public string TipoNomina { get; } = "TipoNomina";
            public string ClaveNomina { get; } = "ClaveNomina";
            public string PeriodicidadPago { get; } = "PeriodicidadPago";
            public string PolizaGenerada { get; } = "PolizaGenerada";
            /// <summary>
            /// CancelOnSatellite writes to the columns named by Cancelado and Informacion, so
            /// editing either string moves where cancellation is stored.
            /// </summary>
            public string Cancelado { get; } = "Cancelado";
            public string CanceladoContabilizado { get; } = "CanceladoContabilizado";
            public string AcuseCancelado { get; } = "AcuseCancelado";
            public string AgrupacionId { get; } = "AgrupacionId";
            public string IdPDF { get; } = "IdPDF";
            public string IsValid { get; } = "IsValid";
            public string Informacion { get; } = "Informacion";
            public string Observaciones1 { get; } = "Observaciones1";
            public string Observaciones2 { get; } = "Observaciones2";
            public string Observaciones3 { get; } = "Observaciones3";
            public string Observaciones4 { get; } = "Observaciones4";
            public string Observaciones5 { get; } = "Observaciones5";
        }
    }
}
