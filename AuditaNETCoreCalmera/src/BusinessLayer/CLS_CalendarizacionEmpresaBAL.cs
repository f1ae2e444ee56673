using System;
using System.Collections.Generic;
using DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using ENT = EntityObjects;

namespace BusinessLayer
{
    /// <summary>
    /// Calendario de periodos de la empresa (libro CalendarizacionEmpCalmera). Cada cambio queda
    /// en la bitacora del calendario.
    /// </summary>
    public class CLS_CalendarizacionEmpresaBAL
    {
        private readonly CLS_CalendarizacionEmpresaDAL m_CalendarizacionDAL = new CLS_CalendarizacionEmpresaDAL();
        private readonly CLS_BitacoraCalendarioBAL m_Bitacora = new CLS_BitacoraCalendarioBAL();

        /// <summary>
        /// Estructura del libro: los campos que lee y escribe CLS_CalendarizacionEmpresaDAL.
        /// </summary>
        public CLS_BookStructure GetBookStructure(string p_AssemblyName)
        {
            var l_Book = new CLS_BookStructure
            {
                BookName = CLS_CalendarizacionEmpresaDAL.BookName,
                Description = "Calendarizacion de periodos de la empresa",
                AssemblyName = p_AssemblyName
            };
            l_Book.HeaderFields.Add(new CLS_FieldStructure("Frecuencia", ModEnums.FieldType.fTexto, 50));
            l_Book.HeaderFields.Add(new CLS_FieldStructure("Periodo", ModEnums.FieldType.fEntero));
            l_Book.HeaderFields.Add(new CLS_FieldStructure("FrecuenciaPeriodo", ModEnums.FieldType.fTexto, 100));
            l_Book.HeaderFields.Add(new CLS_FieldStructure("NumMes", ModEnums.FieldType.fEntero));
            l_Book.HeaderFields.Add(new CLS_FieldStructure("Mes", ModEnums.FieldType.fTexto, 20));
            l_Book.HeaderFields.Add(new CLS_FieldStructure("Anio", ModEnums.FieldType.fEntero));
            l_Book.HeaderFields.Add(new CLS_FieldStructure("Fecha", ModEnums.FieldType.fFecha));
            l_Book.HeaderFields.Add(new CLS_FieldStructure("Fechainicio", ModEnums.FieldType.fFecha));
            l_Book.HeaderFields.Add(new CLS_FieldStructure("FechaFinal", ModEnums.FieldType.fFecha));
            return l_Book;
        }

        public const string Semanal = "Semanal", Catorcenal = "Catorcenal", Quincenal = "Quincenal", Mensual = "Mensual";
        private static readonly string[] m_Meses = { "Enero", "Febrero", "Marzo", "Abril", "Mayo", "Junio", "Julio", "Agosto", "Septiembre", "Octubre", "Noviembre", "Diciembre" };

        /// <summary>Los periodos vigentes del año.</summary>
        public List<ENT.CLS_CalendarizacionEmpresaINFO> GetEntityObjects(int p_Anio)
        {
            return m_CalendarizacionDAL.GetEntityObjects(p_Anio);
        }

        /// <summary>
        /// Los periodos de un año para la frecuencia: semanas y catorcenas desde el 1 de enero
        /// (el ultimo periodo termina el 31 de diciembre), quincenas del 1 al 15 y del 16 al fin de
        /// mes, y meses. La fecha del periodo es su fecha final, y su mes el de esa fecha.
        /// </summary>
        public List<ENT.CLS_CalendarizacionEmpresaINFO> GenerarPeriodos(int p_Anio, string p_Frecuencia)
        {
            var l_Periodos = new List<ENT.CLS_CalendarizacionEmpresaINFO>();
            var l_Inicio = new DateTime(p_Anio, 1, 1);
            while (l_Inicio.Year == p_Anio)
            {
                DateTime l_Final;
                switch (p_Frecuencia)
                {
                    case Semanal: l_Final = l_Inicio.AddDays(6); break;
                    case Catorcenal: l_Final = l_Inicio.AddDays(13); break;
                    case Quincenal: l_Final = l_Inicio.Day == 1 ? l_Inicio.AddDays(14) : l_Inicio.AddMonths(1).AddDays(-l_Inicio.Day); break;
                    case Mensual: l_Final = l_Inicio.AddMonths(1).AddDays(-1); break;
                    default: throw new ArgumentException(string.Format("Frecuencia no valida: {0}", p_Frecuencia));
                }
                if (l_Final.Year > p_Anio) l_Final = new DateTime(p_Anio, 12, 31);
                int l_Numero = l_Periodos.Count + 1;
                l_Periodos.Add(new ENT.CLS_CalendarizacionEmpresaINFO
                {
                    Frecuencia = p_Frecuencia,
                    Periodo = l_Numero,
                    Frec_Pec = string.Format("{0}-{1:00}", p_Frecuencia, l_Numero),
                    NumMes = l_Final.Month,
                    Mes = m_Meses[l_Final.Month - 1],
                    Anio = p_Anio,
                    Fecha = l_Final,
                    Fechainicio = l_Inicio,
                    FechaFinal = l_Final
                });
                l_Inicio = l_Final.AddDays(1);
            }
            return l_Periodos;
        }

        /// <summary>
        /// Da de alta los periodos del año para la frecuencia que aun no existen; con p_Reemplazar
        /// primero borra el año. Regresa cuantos periodos agrego.
        /// </summary>
        public int GenerarAnio(int p_Anio, string p_Frecuencia, bool p_Reemplazar)
        {
            if (p_Reemplazar)
                ReplaceYear(p_Anio);
            int l_Agregados = 0;
            foreach (var l_Periodo in GenerarPeriodos(p_Anio, p_Frecuencia))
            {
                if (ExistRegist(l_Periodo)) continue;
                Insert(l_Periodo);
                l_Agregados++;
            }
            return l_Agregados;
        }

        public ENT.CLS_CalendarizacionEmpresaINFO GetEntityObject(int p_Id)
        {
            return m_CalendarizacionDAL.GetEntityObject(p_Id);
        }

        /// <summary>Verdadero cuando el periodo ya existe.</summary>
        public bool ExistRegist(ENT.CLS_CalendarizacionEmpresaINFO p_Periodo)
        {
            return m_CalendarizacionDAL.ExistRegist(p_Periodo.Mes, p_Periodo.NumMes, p_Periodo.Frecuencia, p_Periodo.Periodo, p_Periodo.Anio) == 1;
        }

        public int Insert(ENT.CLS_CalendarizacionEmpresaINFO p_Periodo)
        {
            p_Periodo.Id = m_CalendarizacionDAL.Insert(p_Periodo);
            m_Bitacora.PushBitacora("Alta", p_Periodo.Id, p_Periodo.Anio, p_Periodo.Frec_Pec);
            return p_Periodo.Id;
        }

        public int Update(ENT.CLS_CalendarizacionEmpresaINFO p_Periodo)
        {
            int l_Result = m_CalendarizacionDAL.Update(p_Periodo);
            m_Bitacora.PushBitacora("Cambio", p_Periodo.Id, p_Periodo.Anio, p_Periodo.Frec_Pec);
            return l_Result;
        }

        /// <summary>Baja logica: el periodo queda en la tabla con su clave en negativo.</summary>
        public int Delete(ENT.CLS_CalendarizacionEmpresaINFO p_Periodo)
        {
            int l_Result = m_CalendarizacionDAL.Delete(p_Periodo.Id);
            m_Bitacora.PushBitacora("Baja", p_Periodo.Id, p_Periodo.Anio, p_Periodo.Frec_Pec);
            return l_Result;
        }

        /// <summary>Borra todos los periodos del año para generarlo de nuevo.</summary>
        public int ReplaceYear(int p_Anio)
        {
            int l_Result = m_CalendarizacionDAL.ReplaceYear(p_Anio);
            m_Bitacora.PushBitacora("Reemplazo de año", 0, p_Anio, string.Format("{0} periodos borrados", l_Result));
            return l_Result;
        }
    }
}
