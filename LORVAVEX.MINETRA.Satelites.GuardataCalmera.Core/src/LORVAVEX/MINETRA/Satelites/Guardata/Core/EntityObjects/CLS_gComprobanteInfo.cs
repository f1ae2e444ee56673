/*
 * Holds the comprobante-header values the catalog reader fills, plus that header's column names.
 */
namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects
{
    /// <summary>
    /// Encabezado de un comprobante (gComprobanteENC), ligado a su documento de la maestra.
    /// </summary>
    public class CLS_gComprobanteInfo
    {
        /// <summary>
        /// Is 0 when the master document has no header row, as the catalog reader returns it.
        /// </summary>
        public int ID { get; set; }
        public int IdMaestra { get; set; }
        public string SelloCFD { get; set; }

        /// <summary>
        /// These names cover columns such as Fecha and Total that the outer object does not carry.
        /// </summary>
        public class FieldNames
        {
            public string IdMaestra { get; } = "IdMaestra";
            public string Serie { get; } = "Serie";
            public string Folio { get; } = "Folio";
            public string Fecha { get; } = "Fecha";
            public string SubTotal { get; } = "SubTotal";
            public string Descuento { get; } = "Descuento";
            public string Total { get; } = "Total";
            public string Moneda { get; } = "Moneda";
        }
    }
}
