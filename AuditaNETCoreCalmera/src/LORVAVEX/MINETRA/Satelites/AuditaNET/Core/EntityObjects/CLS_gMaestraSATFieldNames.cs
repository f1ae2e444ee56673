using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects
{
    /// <summary>
    /// Campos de la maestra del SAT (gMaestraSAT): los mismos nombres que la maestra de Guardata.
    /// </summary>
    public class CLS_gMaestraSATFieldNames : CLS_gMaestraInfo.FieldNames
    {
    }
}
