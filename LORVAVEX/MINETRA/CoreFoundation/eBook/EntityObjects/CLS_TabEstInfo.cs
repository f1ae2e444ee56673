namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// Ayuda (tabla estandar): lista los campos Field1 y Field2 de la tabla TableName.
    /// </summary>
    public class CLS_TabEstInfo
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string TableName { get; set; }
        public string Field1 { get; set; }
        public string Field2 { get; set; }
        public string Header1 { get; set; }
        public string Header2 { get; set; }
    }
}
