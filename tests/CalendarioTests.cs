/*
 * Calls the calendar business classes directly, without forms, on tables created by the structure
 * check in the constructor. One test takes a period through insert, read, update, logical delete
 * and year replacement, checking the action log after each step. The other empties the log and
 * checks that AltergBitacora fills it again with one entry per period, whether it is called
 * directly or runs inside the structure check, and that the log folio in DBCONF_BLOQ keeps
 * advancing.
 */
using System;
using System.Data;
using System.Linq;
using BusinessLayer;
using EntityObjects;
using Xunit;

namespace AuditaNETCalmera.Tests
{
    /// <summary>Reglas del calendario de la empresa y de su bitacora, sobre los libros que crea la verificacion.</summary>
    public class CalendarioTests : BaseDatos
    {
        public CalendarioTests()
        {
            Verificar();
        }

        /// <summary>
        /// A Mensual 2024 period for month p_Numero, from day 1 to day 28, which is valid in every
        /// month; Frec_Pec is not zero-padded, so month 3 gives Mensual-3.
        /// </summary>
        private static CLS_CalendarizacionEmpresaINFO Periodo(int p_Numero) => new CLS_CalendarizacionEmpresaINFO
        {
            Frecuencia = "Mensual", Periodo = p_Numero, Frec_Pec = "Mensual-" + p_Numero, NumMes = p_Numero, Mes = "Mes" + p_Numero, Anio = 2024,
            Fecha = new DateTime(2024, p_Numero, 28), Fechainicio = new DateTime(2024, p_Numero, 1), FechaFinal = new DateTime(2024, p_Numero, 28)
        };

        private string[] Bitacora() => Tabla("SELECT Accion FROM dbBitacoraCalendarioCalmera ORDER BY NUM_DOC").Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray();

        [Fact]
        public void Periodo_AltaExisteBajaLogicaYReemplazoDelAnio_CadaCambioEnLaBitacora()
        {
            var l_Calendario = new CLS_CalendarizacionEmpresaBAL();
            var l_Periodo = Periodo(3);
            // ExistRegist is false before the insert and true after it for the same period values.
            Assert.False(l_Calendario.ExistRegist(l_Periodo));

            // Insert returns the new id, which GetEntityObject then reads back.
            int l_Id = l_Calendario.Insert(l_Periodo);
            Assert.True(l_Calendario.ExistRegist(l_Periodo));
            var l_Leido = l_Calendario.GetEntityObject(l_Id);
            Assert.Equal(("Mensual-3", 3, new DateTime(2024, 3, 1)), (l_Leido.Frec_Pec, l_Leido.NumMes, l_Leido.Fechainicio));

            l_Leido.Frec_Pec = "Mensual-03";
            l_Calendario.Update(l_Leido);
            Assert.Equal("Mensual-03", l_Calendario.GetEntityObject(l_Id).Frec_Pec);

            // Delete returns 1 and hides the row from GetEntityObject, but the row stays stored
            // with its id negated, for example id 7 is kept as NUM_DOC -7.
            Assert.Equal(1, l_Calendario.Delete(l_Leido));
            Assert.Null(l_Calendario.GetEntityObject(l_Id));
            Assert.Equal(1, Convert.ToInt32(Escalar("SELECT COUNT(*) FROM dbCalendarizacionEmpCalmera WHERE NUM_DOC = @Id", "@Id", -l_Id)));

            l_Calendario.Insert(Periodo(4));
            // ReplaceYear returns 2, counting both the logically deleted March row and April, and
            // the table is empty afterwards.
            Assert.Equal(2, l_Calendario.ReplaceYear(2024));
            Assert.Equal(0, Convert.ToInt32(Escalar("SELECT COUNT(*) FROM dbCalendarizacionEmpCalmera")));
            Assert.Equal(new[] { "Alta", "Cambio", "Baja", "Alta", "Reemplazo de año" }, Bitacora());
        }

        [Fact]
        public void AltergBitacora_LlenaUnaBitacoraVaciaDentroYFueraDeLaVerificacionYAvanzaSuFolio()
        {
            var l_Calendario = new CLS_CalendarizacionEmpresaBAL();
            int l_Uno = l_Calendario.Insert(Periodo(1));
            int l_Dos = l_Calendario.Insert(Periodo(2));
            // The log is emptied while the two periods remain, so each period has no log entry.
            Ejecutar("DELETE FROM dbBitacoraCalendarioCalmera");

            new CLS_BitacoraCalendarioBAL().AltergBitacora();
            // The second call adds nothing, because both periods already have entries.
            new CLS_BitacoraCalendarioBAL().AltergBitacora();

            var l_Registros = Tabla("SELECT NUM_DOC, IdPeriodo, Accion FROM dbBitacoraCalendarioCalmera ORDER BY NUM_DOC");
            // The inserts wrote Alta entries 1 and 2, so the folio continues at 3 and 4 even after
            // those entries were deleted, and FOL_ACT ends at 4.
            Assert.Equal(new[] { 3, 4 }, l_Registros.Rows.Cast<DataRow>().Select(r => (int)r["NUM_DOC"]));
            Assert.Equal(new[] { l_Uno, l_Dos }, l_Registros.Rows.Cast<DataRow>().Select(r => (int)r["IdPeriodo"]));
            Assert.Equal(4, Convert.ToInt32(Escalar("SELECT FOL_ACT FROM DBCONF_BLOQ WHERE NOM_BLOQ = 'BitacoraCalendarioCalmera'")));

            Ejecutar("DELETE FROM dbBitacoraCalendarioCalmera");
            // The structure check fills the emptied log in the same way, continuing at 5 and 6.
            Verificar();
            Assert.Equal(new[] { 5, 6 }, Tabla("SELECT NUM_DOC FROM dbBitacoraCalendarioCalmera ORDER BY NUM_DOC").Rows.Cast<DataRow>().Select(r => (int)r[0]));
            Assert.Equal(6, Convert.ToInt32(Escalar("SELECT FOL_ACT FROM DBCONF_BLOQ WHERE NOM_BLOQ = 'BitacoraCalendarioCalmera'")));
        }
    }
}
