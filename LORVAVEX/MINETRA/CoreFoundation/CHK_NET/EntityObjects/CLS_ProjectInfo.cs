namespace LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects
{
    /// <summary>
    /// Proyecto (una instalacion): su servidor, credenciales, bases de datos y licencia.
    /// </summary>
    public class CLS_ProjectInfo
    {
        public int Id { get; set; }
        public string ConfigurationName { get; set; }
        public string PasswordServer { get; set; }
        public string PasswordUser { get; set; }
        public string PasswordPassword { get; set; }
        public string EbookDatabase { get; set; }
        public string PasswordDatabase { get; set; }
        public string EstuderDatabase { get; set; }
        public int IdSerial { get; set; }
        public string LicenseObjectId { get; set; }
        public string LicenseSerial { get; set; }
    }

    /// <summary>
    /// Cadenas de conexion de un proyecto.
    /// </summary>
    public class CLS_Config99
    {
        public string DbSystem { get; set; }
        public string SystemConnectionString { get; set; }
    }
}
