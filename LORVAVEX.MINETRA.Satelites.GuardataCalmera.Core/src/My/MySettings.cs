namespace LORVAVEX.MINETRA.Satelites.GuardataCalmera.Core.My
{
    /// <summary>
    /// Configuracion del ensamblado (My.Settings); el archivo .config del programa la sustituye.
    /// </summary>
    internal sealed class MySettings : global::System.Configuration.ApplicationSettingsBase
    {
        private static readonly MySettings defaultInstance = (MySettings)Synchronized(new MySettings());

        public static MySettings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Direccion del servicio de consulta de estado de CFDI del SAT.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("https://consultaqr.facturaelectronica.sat.gob.mx/ConsultaCFDIService.svc")]
        public string ConsultaCFDIService
        {
            get { return (string)this["ConsultaCFDIService"]; }
        }
    }
}
