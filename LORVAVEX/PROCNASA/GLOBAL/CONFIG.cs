/*
 * Holds process-wide settings as static auto-properties that any code can read or replace at any
 * time; each is null until something assigns it, and nothing here checks a value or derives one
 * from another.
 */
namespace LORVAVEX.PROCNASA.GLOBAL
{
    /// <summary>
    /// Configuracion global del proyecto seleccionado: bases de datos, credenciales, licencia y
    /// cadenas de conexion que usan las capas de datos.
    /// </summary>
    public static class CONFIG
    {
        public static string Server { get; set; }
        public static string Username { get; set; }
        public static string Password { get; set; }
        public static string DbSystem { get; set; }
        public static string DbPass { get; set; }
        public static string DbEstuder { get; set; }
        public static string ProjectName { get; set; }
        public static string ProjectCode { get; set; }
        public static string LicenseCode { get; set; }
        public static string LicenseObjectId { get; set; }
        public static string LicenseSerial { get; set; }
        /// <summary>
        /// The connection strings are kept exactly as assigned and are not built here from Server,
        /// Username, Password or the database names, so changing those later leaves them as they
        /// were.
        /// </summary>
        public static string SystemConnectionString { get; set; }
        public static string PassConnectionString { get; set; }
        public static string EstuderConnectionString { get; set; }
        public static string CONN_STRING_SIST { get; set; }
        public static string CONN_STRING_PASS { get; set; }
        public static string CONN_STRING_BOOK { get; set; }
        public static string CLAVE_SISTEMA { get; set; }
    }
}
