namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// Reporte guardado (dbCONF_REPORTES). Uno nuevo se actualiza con la verificacion
    /// (ActualizarPorChk); uno guardado conserva el valor con que se guardo.
    /// </summary>
    public class CLS_ReportInfo
    {
        public enum eReportType { ReportaDiseniado = 1, FlexCel = 2 }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public eReportType ReportType { get; set; }
        public string SQLStatement { get; set; }
        public string ProgramName { get; set; }
        public bool ActualizarPorChk { get; set; } = true;
    }

    /// <summary>
    /// Pregunta (parametro) de un reporte: FilterName es el parametro del SQL que recibe la respuesta.
    /// </summary>
    public class CLS_ReportQuestionInfo
    {
        public string FilterName { get; set; }
        public string FilterPrompt { get; set; }
        public string FieldType { get; set; }
        public string CompareOperator { get; set; }
        public bool Obligatorio { get; set; }
        public int HelpId { get; set; }
    }
}
