namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects
{
    /// <summary>Configuracion general de AuditaNET.</summary>
    public class CLS_GeneralConfig_Info
    {
        public string IDProyEspirit { get; set; }
        public string FormatOutputName { get; set; }
        public bool ImportarEspirit { get; set; }
        public bool MostrarImpuestos { get; set; }
        public bool MostrarImpuestosDet { get; set; }
        public bool MostrarImpuestosSum { get; set; }
        public int TipoMigracion { get; set; }
        /// <summary>"Fecha de Facturación" o "Fecha de Timbrado": la fecha con que se buscan los documentos.</summary>
        public string TipoFecha { get; set; }
    }
}
