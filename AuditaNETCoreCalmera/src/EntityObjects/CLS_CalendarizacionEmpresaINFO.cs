using System;

namespace EntityObjects
{
    /// <summary>
    /// Periodo del calendario de la empresa: la frecuencia, su numero de periodo, el mes y el año
    /// al que pertenece, y sus fechas de pago, inicio y fin.
    /// </summary>
    public class CLS_CalendarizacionEmpresaINFO
    {
        public int Id { get; set; }
        public string Frecuencia { get; set; }
        public int Periodo { get; set; }
        public string Frec_Pec { get; set; }
        public int NumMes { get; set; }
        public string Mes { get; set; }
        public int Anio { get; set; }
        public DateTime Fecha { get; set; }
        public DateTime Fechainicio { get; set; }
        public DateTime FechaFinal { get; set; }
    }
}
