using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace EntityObjects
{
    /// <summary>
    /// Campos del comprobante en los libros del SAT: los mismos nombres que en Guardata.
    /// </summary>
    public class CLS_gComprobanteSATFieldNames : CLS_gComprobanteInfo.FieldNames
    {
    }

    /// <summary>
    /// Campos del recibo de nomina en los libros del SAT: los mismos nombres que en Guardata.
    /// </summary>
    public class CLS_RecbioSATFieldNames : CLS_ReciboInfo.FieldNames
    {
    }
}
