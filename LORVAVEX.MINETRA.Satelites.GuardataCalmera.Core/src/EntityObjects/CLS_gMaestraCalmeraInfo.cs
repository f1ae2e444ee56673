using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.GuardataCalmera.Core.EntityObjects
{
    /// <summary>
    /// El documento de la maestra visto desde Calmera: comparte sus nombres de campos (FieldNames).
    /// </summary>
    public class CLS_gMaestraCalmeraInfo : CLS_gMaestraInfo
    {
    }
}
