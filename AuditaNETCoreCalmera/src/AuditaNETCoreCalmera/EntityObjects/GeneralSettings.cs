using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace AuditaNETCoreCalmera.EntityObjects
{
    /// <summary>
    /// Satelite con que trabaja una forma. Guardata es el satelite (0) y AuditaNET el principal (1);
    /// los nombres que comparten valor son el mismo satelite.
    /// </summary>
    public enum SatelliteType
    {
        Satellite = 0,
        Guardata = 0,
        Principal = 1,
        AuditaNET = 1,
        AuditaNet = 1,
        Bancos = 2
    }

    /// <summary>Origen de los documentos y si ya se consulto en la busqueda.</summary>
    public struct OrigenStruct
    {
        public string Nombre { get; set; }
        public bool Consultado { get; set; }
    }

    /// <summary>
    /// Ajustes del satelite con que trabaja la busqueda: sus nombres de campos, reportes,
    /// configuracion y los objetos de negocio de sus libros.
    /// </summary>
    public class GeneralSettings
    {
        public string SatelliteName { get; set; }
        public string IdEspirit { get; set; }
        public string OutputNameFormat { get; set; }
        public bool ImportEspirit { get; set; }
        public string ReportNamegComprobante { get; set; }
        public string ReportNamegRecibos { get; set; }
        public bool ShowTaxes { get; set; }
        public bool ShowTaxesDetail { get; set; }
        public bool ShowTaxesSum { get; set; }
        public int TipoMigracion { get; set; }
        public CLS_gMaestraInfo.FieldNames FieldsMaestra { get; set; }
        public CLS_gMaestraBAL m_gMaestraBAL { get; set; }
        public CLS_GruposComprobantesBAL GruposBAL { get; set; }
        public CLS_GruposNombresBAL GruposNombresBAL { get; set; }
        public CLS_AgrupacionesBAL AgrupacionesBAL { get; set; }
        public CLS_gComprobanteBAL ComprobanteBAL { get; set; }
        public CLS_ReciboBAL ReciboBAL { get; set; }
    }
}
