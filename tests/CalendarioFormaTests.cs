/*
 * Drives the company period calendar through the ANRG menu option, and also calls its period
 * generator directly. The constructor runs the structure check so that the calendar and log tables
 * exist. EnCalendario opens the modal form and runs the test body inside its message loop, where
 * generate, edit, delete and replace are pressed as a user would press them. Most values are
 * collected there, and after the form closes the tests compare them with Pantalla.Mensajes,
 * dbCalendarizacionEmpCalmera and dbBitacoraCalendarioCalmera.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AuditaNETCalmera.Classes;
using AuditaNETCalmera.Forms;
using BusinessLayer;
using DevExpress.XtraEditors;
using Xunit;

namespace AuditaNETCalmera.Tests
{
    /// <summary>El calendario de periodos de la empresa (ANRG, XANC720010) y las reglas con que genera un año.</summary>
    public class CalendarioFormaTests : BaseDatos
    {
        public CalendarioFormaTests()
        {
            Verificar();
        }

        /// <summary>
        /// Abre ANRG como el programa (forma modal) y, con la forma abierta, corre la accion desde su
        /// ciclo de mensajes (asi sus avisos se contestan); luego la cierra con su boton.
        /// </summary>
        private static void EnCalendario(Action<XANC720010> p_Accion)
        {
            Exception l_Error = null;
            // The hook runs when the form is shown; the close button is pressed in a finally block
            // so the modal call returns even when the action throws.
            Pantalla.AlMostrar = f => f.BeginInvoke((Action)(() =>
            {
                // BeginInvoke delays the action until the form is pumping messages, so the message
                // boxes it raises can take the queued answers.
                try { p_Accion((XANC720010)f); }
                catch (Exception ex) { l_Error = ex; }
                finally { Boton(f, "CerrarSimpleButton"); }
            }));
            // PerformOption blocks until the modal form closes; it runs through Pantalla.Correr on
            // the forms thread.
            Pantalla.Correr(() => new CLS_MenuOptions("ANRG").PerformOption());
            // An exception caught inside the message loop is rethrown here with the same message
            // and the original as InnerException; without this, a failed assertion inside the form
            // would not fail the test.
            if (l_Error != null) throw new Exception(l_Error.Message, l_Error);
        }

        private static T Campo<T>(Form p_Forma, string p_Campo) => Pantalla.Campo<T>(p_Forma, p_Campo);

        /// <summary>
        /// PerformClick raises the same Click handler a user click would.
        /// </summary>
        private static void Boton(Form p_Forma, string p_Boton) => Campo<SimpleButton>(p_Forma, p_Boton).PerformClick();

        /// <summary>Elige año y frecuencia y oprime el boton (Generar o Reemplazar).</summary>
        private static void Generar(XANC720010 p_Forma, int p_Anio, string p_Frecuencia, string p_Boton = "GenerarSimpleButton")
        {
            Campo<NumericUpDown>(p_Forma, "AnioNumericUpDown").Value = p_Anio;
            Campo<ComboBoxEdit>(p_Forma, "FrecuenciaComboBoxEdit").SelectedItem = p_Frecuencia;
            Boton(p_Forma, p_Boton);
        }

        /// <summary>La frecuencia-periodo de cada renglon de la lista.</summary>
        private static string[] Lista(XANC720010 p_Forma) =>
            Campo<DataGridView>(p_Forma, "PeriodosDataGridView").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["FrecPecColumn"].Value).ToArray();

        private static void Seleccionar(XANC720010 p_Forma, string p_FrecPec)
        {
            var l_Lista = Campo<DataGridView>(p_Forma, "PeriodosDataGridView");
            // Single throws if no row, or more than one row, has that text, so this also checks
            // that frequency-periods are unique; moving CurrentCell loads the row into the edit
            // boxes, as the next assertion shows.
            l_Lista.CurrentCell = l_Lista.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["FrecPecColumn"].Value == p_FrecPec).Cells[0];
        }

        /// <summary>
        /// Returns the log actions in NUM_DOC order, which follows the order in which they were
        /// written.
        /// </summary>
        private string[] Bitacora() => Tabla("SELECT Accion FROM dbBitacoraCalendarioCalmera ORDER BY NUM_DOC").Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray();

        [Fact]
        public void Anrg_GeneraListaEditaYEliminaLosPeriodosDelAnio()
        {
            string[] l_Generados = null, l_Editados = null, l_AlFinal = null;
            EnCalendario(f =>
            {
                Generar(f, 2024, CLS_CalendarizacionEmpresaBAL.Mensual);
                l_Generados = Lista(f);

                // Selecting Mensual-03 fills FrecPecTextBox; the text and three dates are then
                // changed and saved with Editar.
                Seleccionar(f, "Mensual-03");
                Assert.Equal("Mensual-03", Campo<TextBox>(f, "FrecPecTextBox").Text);
                Campo<TextBox>(f, "FrecPecTextBox").Text = "Marzo corto";
                Campo<DateTimePicker>(f, "FechaInicioDateTimePicker").Value = new DateTime(2024, 3, 4);
                Campo<DateTimePicker>(f, "FechaFinalDateTimePicker").Value = new DateTime(2024, 3, 29);
                Campo<DateTimePicker>(f, "FechaDateTimePicker").Value = new DateTime(2024, 3, 29);
                Boton(f, "EditarSimpleButton");
                l_Editados = Lista(f);

                Seleccionar(f, "Mensual-01");
                // Eliminar asks for confirmation; with no answer queued, the delete goes ahead.
                Boton(f, "EliminarSimpleButton");
                l_AlFinal = Lista(f);
            });

            Assert.Equal(Enumerable.Range(1, 12).Select(n => string.Format("Mensual-{0:00}", n)), l_Generados);
            Assert.Equal("Marzo corto", l_Editados[2]);
            // Deleting the first period removes only the first row, and the others keep their
            // order.
            Assert.Equal(l_Editados.Skip(1), l_AlFinal);
            Assert.Equal(new[] { "Se agregaron 12 periodos Mensual del año 2024.", "¿Desea eliminar el periodo Mensual-01 del año 2024?" }, Pantalla.Mensajes);

            var l_Marzo = Tabla("SELECT * FROM dbCalendarizacionEmpCalmera WHERE Periodo = 3").Rows[0];
            // The edited row is saved with its new text and dates, while Mes stays 'Marzo' and
            // NumMes stays 3.
            Assert.Equal(("Marzo corto", new DateTime(2024, 3, 4), new DateTime(2024, 3, 29), new DateTime(2024, 3, 29), "Marzo", 3),
                ((string)l_Marzo["FrecuenciaPeriodo"], (DateTime)l_Marzo["Fechainicio"], (DateTime)l_Marzo["FechaFinal"], (DateTime)l_Marzo["Fecha"], (string)l_Marzo["Mes"], (int)l_Marzo["NumMes"]));
            // Deletion is logical: the row stays in the table with a negative NUM_DOC.
            Assert.True(Convert.ToInt32(Escalar("SELECT NUM_DOC FROM dbCalendarizacionEmpCalmera WHERE Periodo = 1")) < 0);
            // Twelve Alta entries from generating, then one Cambio for the edit and one Baja for
            // the delete.
            Assert.Equal(Enumerable.Repeat("Alta", 12).Concat(new[] { "Cambio", "Baja" }), Bitacora());
        }

        [Fact]
        public void GenerarPeriodos_CadaFrecuenciaCubreElAnioSinHuecosYTomaElMesDeSuFechaFinal()
        {
            var l_Calendario = new CLS_CalendarizacionEmpresaBAL();
            // 2024 has 366 days. Semanal gives 53 periods because 52 weeks cover 364 days and 2
            // remain; Catorcenal gives 27 because 26 periods of 14 days cover 364; Quincenal gives
            // 24, two a month; Mensual gives 12.
            foreach (var (l_Frecuencia, l_Cuantos) in new[] { ("Semanal", 53), ("Catorcenal", 27), ("Quincenal", 24), ("Mensual", 12) })
            {
                var l_Periodos = l_Calendario.GenerarPeriodos(2024, l_Frecuencia);
                Assert.Equal(l_Cuantos, l_Periodos.Count);
                // Every frequency starts on January 1 and ends on December 31, so the 53rd week
                // and the 27th catorcena last only 2 days.
                Assert.Equal((new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)), (l_Periodos[0].Fechainicio, l_Periodos.Last().FechaFinal));
                for (int i = 0; i < l_Periodos.Count; i++)
                {
                    var l_Periodo = l_Periodos[i];
                    // Frec_Pec is the frequency plus a two-digit period number, for example
                    // Semanal-05.
                    Assert.Equal((l_Frecuencia, i + 1, string.Format("{0}-{1:00}", l_Frecuencia, i + 1), 2024), (l_Periodo.Frecuencia, l_Periodo.Periodo, l_Periodo.Frec_Pec, l_Periodo.Anio));
                    // Fecha equals FechaFinal and NumMes is FechaFinal's month; each period starts
                    // the day after the previous one ends, so there are no gaps or overlaps.
                    Assert.Equal((l_Periodo.FechaFinal, l_Periodo.FechaFinal.Month), (l_Periodo.Fecha, l_Periodo.NumMes));
                    if (i > 0) Assert.Equal(l_Periodos[i - 1].FechaFinal.AddDays(1), l_Periodo.Fechainicio);
                }
            }
            var l_Semana5 = l_Calendario.GenerarPeriodos(2024, "Semanal")[4];
            // Four 7-day weeks from January 1 end on January 28, so week 5 runs from January 29 to
            // February 4; it spans two months and its Mes is February, the month of its end date.
            Assert.Equal((new DateTime(2024, 1, 29), new DateTime(2024, 2, 4), "Febrero"), (l_Semana5.Fechainicio, l_Semana5.FechaFinal, l_Semana5.Mes));
            var l_Quincena4 = l_Calendario.GenerarPeriodos(2024, "Quincenal")[3];
            // Halves split after day 15, so the fourth quincena runs from February 16 to February
            // 29 in a leap year.
            Assert.Equal((new DateTime(2024, 2, 16), new DateTime(2024, 2, 29)), (l_Quincena4.Fechainicio, l_Quincena4.FechaFinal));
            // The first catorcena counts 14 days including January 1 and ends on January 14.
            Assert.Equal(new DateTime(2024, 1, 14), l_Calendario.GenerarPeriodos(2024, "Catorcenal")[0].FechaFinal);
            // An unknown frequency name throws ArgumentException.
            Assert.Throws<ArgumentException>(() => l_Calendario.GenerarPeriodos(2024, "Anual"));
        }

        [Fact]
        public void Generar_NoRepiteLosQueExistenConviveConOtraFrecuenciaYReemplazarRegeneraSoloEseAnio()
        {
            string[] l_Reemplazado = null;
            // The four OK answers go to the four generation notices and the No goes to the first
            // replace confirmation, so the list still has 36 rows after it; the second replace
            // finds the queue empty and goes ahead.
            Pantalla.Respuestas.Enqueue(DialogResult.OK);
            Pantalla.Respuestas.Enqueue(DialogResult.OK);
            Pantalla.Respuestas.Enqueue(DialogResult.OK);
            Pantalla.Respuestas.Enqueue(DialogResult.OK);
            Pantalla.Respuestas.Enqueue(DialogResult.No);
            EnCalendario(f =>
            {
                Generar(f, 2025, "Mensual");
                Generar(f, 2024, "Mensual");
                // Generating existing periods again adds 0, because periods already present are
                // not repeated.
                Generar(f, 2024, "Mensual");
                // Quincenal is added alongside Mensual in the same year.
                Generar(f, 2024, "Quincenal");
                Generar(f, 2024, "Semanal", "ReemplazarSimpleButton");
                // The list shows only the selected year: 12 Mensual plus 24 Quincenal for 2024
                // gives 36, and the 12 periods of 2025 are not shown.
                Assert.Equal(36, Lista(f).Length);
                Generar(f, 2024, "Semanal", "ReemplazarSimpleButton");
                l_Reemplazado = Lista(f);
            });

            Assert.Equal(new[] { "Se agregaron 12 periodos Mensual del año 2025.", "Se agregaron 12 periodos Mensual del año 2024.",
                "Se agregaron 0 periodos Mensual del año 2024.", "Se agregaron 24 periodos Quincenal del año 2024." }, Pantalla.Mensajes.Take(4));
            Assert.Equal("Se generaron 53 periodos Semanal del año 2024.", Pantalla.Mensajes.Last());
            Assert.Equal(Enumerable.Range(1, 53).Select(n => string.Format("Semanal-{0:00}", n)), l_Reemplazado);
            Assert.Equal(12, Convert.ToInt32(Escalar("SELECT COUNT(*) FROM dbCalendarizacionEmpCalmera WHERE Anio = 2025")));
            // Replacing affects only 2024: 2025 keeps its 12 periods, and 2024 loses its 36
            // Mensual and Quincenal periods and gets 53 Semanal ones.
            Assert.Equal(53, Convert.ToInt32(Escalar("SELECT COUNT(*) FROM dbCalendarizacionEmpCalmera WHERE Anio = 2024")));
            // The replace log entry records how many periods were removed.
            Assert.Equal("36 periodos borrados", Escalar("SELECT Descripcion FROM dbBitacoraCalendarioCalmera WHERE Accion = 'Reemplazo de año'"));
        }

        [Fact]
        public void Calendario_AvisaSinFrecuenciaSinPeriodoSinFrecuenciaPeriodoYConFechasAlRevesYNoEliminaSinConfirmar()
        {
            string[] l_Lista = null;
            EnCalendario(f =>
            {
                Campo<NumericUpDown>(f, "AnioNumericUpDown").Value = 2024;
                // Generar with a year but no frequency, and Editar with no period selected, each
                // only warn.
                Boton(f, "GenerarSimpleButton");
                Boton(f, "EditarSimpleButton");
                Generar(f, 2024, "Mensual");
                Seleccionar(f, "Mensual-02");
                // A frequency-period of a single space is rejected with the message to enter one.
                Campo<TextBox>(f, "FrecPecTextBox").Text = " ";
                Boton(f, "EditarSimpleButton");
                Campo<TextBox>(f, "FrecPecTextBox").Text = "Febrero";
                // A start date of March 1 is later than the period's end date, so the edit is
                // rejected.
                Campo<DateTimePicker>(f, "FechaInicioDateTimePicker").Value = new DateTime(2024, 3, 1);
                Boton(f, "EditarSimpleButton");
                // Answering No to the delete confirmation keeps all 12 rows.
                Pantalla.Respuestas.Enqueue(DialogResult.No);
                Boton(f, "EliminarSimpleButton");
                l_Lista = Lista(f);
            });

            Assert.Equal(new[] { "Debe seleccionar una frecuencia.", "Debe seleccionar un periodo.", "Se agregaron 12 periodos Mensual del año 2024.",
                "Debe capturar la frecuencia-periodo.", "La fecha de inicio no puede ser posterior a la fecha final.", "¿Desea eliminar el periodo Mensual-02 del año 2024?" }, Pantalla.Mensajes);
            Assert.Equal(12, l_Lista.Length);
            // Mensual-02 is still active, with a positive NUM_DOC and its original text, so
            // neither the rejected edits nor the refused delete saved anything.
            Assert.Equal("Mensual-02", Escalar("SELECT FrecuenciaPeriodo FROM dbCalendarizacionEmpCalmera WHERE Periodo = 2 AND NUM_DOC > 0"));
            Assert.Equal(Enumerable.Repeat("Alta", 12), Bitacora());
        }
    }
}
