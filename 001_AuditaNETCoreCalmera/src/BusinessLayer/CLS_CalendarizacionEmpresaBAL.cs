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
