/*
 * Lists the payroll-receipt column names as read-only properties, so query code can use them
 * instead of literals.
 */
namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects
{
    /// <summary>
    /// Recibo de nomina (gRecibos), ligado a su documento de la maestra.
    /// </summary>
    public class CLS_ReciboInfo
    {
        /// <summary>
        /// Each property returns a fixed string equal to its own name; an instance holds only these
        /// names and no receipt data.
        /// </summary>
        public class FieldNames
        {
            /// <summary>
            /// This is the column that ties each receipt to its master document row.
            /// </summary>
            public string IdMaestra { get; } = "IdMaestra";
            public string NumEmpleado { get; } = "NumEmpleado";
            public string Curp { get; } = "Curp";
            public string NumSeguridadSocial { get; } = "NumSeguridadSocial";
            public string Departamento { get; } = "Departamento";
            public string Puesto { get; } = "Puesto";
            public string FechaPago { get; } = "FechaPago";
            public string FechaInicialPago { get; } = "FechaInicialPago";
            public string FechaFinalPago { get; } = "FechaFinalPago";
            public string NumDiasPagados { get; } = "NumDiasPagados";
            public string TotalPercepciones { get; } = "TotalPercepciones";
            public string TotalDeducciones { get; } = "TotalDeducciones";
            public string TotalOtrosPagos { get; } = "TotalOtrosPagos";
        }
    }
}
