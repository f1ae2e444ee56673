namespace LORVAVEX.MINETRA.Satelites.GuardataCalmera.Core.My {
    
    
    [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    [global::Microsoft.VisualBasic.HideModuleNameAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class MySettingsProperty {
        
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Settings")]
        internal static global::LORVAVEX.MINETRA.Satelites.GuardataCalmera.Core.My.MySettings Settings {
            get {
                return global::LORVAVEX.MINETRA.Satelites.GuardataCalmera.Core.My.MySettings.Default;
            }
        }
    }
}
