namespace LORVAVEX.MINETRA.Satelites.GuardataCalmera.Core.My
{
    /// <summary>
    /// Configuracion del ensamblado (My.Settings).
    /// </summary>
    internal sealed class MySettings : global::System.Configuration.ApplicationSettingsBase
    {
        private static readonly MySettings defaultInstance = (MySettings)Synchronized(new MySettings());

        public static MySettings Default
        {
            get { return defaultInstance; }
        }
    }
}
