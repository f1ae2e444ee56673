namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// Cubo de analisis sobre los datos de un reporte (ReportSourceId).
    /// </summary>
    public class CLS_OLAPCubeInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int ReportSourceId { get; set; }
        public bool AllowExportExcel { get; set; }
        public bool AllowPrintPreview { get; set; }
    }

    /// <summary>
    /// Libros internos de la plataforma, por nombre.
    /// </summary>
    public enum TB
    {
        gMaestraObservaciones
    }
}
