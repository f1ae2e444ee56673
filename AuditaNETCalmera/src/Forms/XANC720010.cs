using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using BusinessLayer;
using ENT = EntityObjects;

namespace AuditaNETCalmera.Forms
{
    /// <summary>
    /// Calendario de periodos de la empresa: genera los periodos de un año para una frecuencia,
    /// los lista, y cambia o da de baja uno. Cada cambio lo registra en su bitacora el objeto de
    /// negocio del calendario.
    /// </summary>
    public partial class XANC720010 : XtraForm
    {
        private CLS_CalendarizacionEmpresaBAL m_CalendarioBAL;

        public XANC720010()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Se crea al usarlo por primera vez: su capa de datos toma la conexion de CONFIG al crearse,
        /// y CONFIG ya tiene la del proyecto cuando la forma se usa.
        /// </summary>
        private CLS_CalendarizacionEmpresaBAL CalendarioBAL
        {
            get
            {
                if (m_CalendarioBAL == null)
                    m_CalendarioBAL = new CLS_CalendarizacionEmpresaBAL();
                return m_CalendarioBAL;
            }
        }

        #region Eventos de la forma

        private void XANC720010_Load(object sender, EventArgs e)
        {
            try
            {
                FrecuenciaComboBoxEdit.Properties.Items.AddRange(new object[] {
                    CLS_CalendarizacionEmpresaBAL.Semanal,
                    CLS_CalendarizacionEmpresaBAL.Catorcenal,
                    CLS_CalendarizacionEmpresaBAL.Quincenal,
                    CLS_CalendarizacionEmpresaBAL.Mensual});
                // Cambiar el año ya carga sus periodos; si el año no cambia se cargan aqui.
                if (AnioNumericUpDown.Value == DateTime.Today.Year)
                    CargarPeriodos();
                else
                    AnioNumericUpDown.Value = DateTime.Today.Year;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void AnioNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                CargarPeriodos();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>Los campos de cambio muestran el periodo seleccionado.</summary>
        private void PeriodosDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            ENT.CLS_CalendarizacionEmpresaINFO l_Periodo = PeriodoSeleccionado();
            FrecPecTextBox.Text = l_Periodo == null ? string.Empty : l_Periodo.Frec_Pec;
            if (l_Periodo != null)
            {
                MostrarFecha(FechaDateTimePicker, l_Periodo.Fecha);
                MostrarFecha(FechaInicioDateTimePicker, l_Periodo.Fechainicio);
                MostrarFecha(FechaFinalDateTimePicker, l_Periodo.FechaFinal);
            }
        }

        /// <summary>Agrega los periodos del año que aun no existen; los que ya existen no se repiten.</summary>
        private void GenerarSimpleButton_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                string l_Frecuencia = FrecuenciaSeleccionada();
                int l_Anio = (int)AnioNumericUpDown.Value;
                int l_Agregados = CalendarioBAL.GenerarAnio(l_Anio, l_Frecuencia, false);
                CargarPeriodos();
                MessageBox.Show(string.Format("Se agregaron {0} periodos {1} del año {2}.", l_Agregados, l_Frecuencia, l_Anio), "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Borra todos los periodos del año, de cualquier frecuencia, y lo genera de nuevo con la
        /// frecuencia elegida; antes lo confirma el usuario.
        /// </summary>
        private void ReemplazarSimpleButton_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                string l_Frecuencia = FrecuenciaSeleccionada();
                int l_Anio = (int)AnioNumericUpDown.Value;
                if (MessageBox.Show(string.Format("Se borrarán todos los periodos del año {0} y se generará de nuevo con frecuencia {1}. ¿Desea continuar?", l_Anio, l_Frecuencia),
                    "Reemplazar año", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                int l_Agregados = CalendarioBAL.GenerarAnio(l_Anio, l_Frecuencia, true);
                CargarPeriodos();
                MessageBox.Show(string.Format("Se generaron {0} periodos {1} del año {2}.", l_Agregados, l_Frecuencia, l_Anio), "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Guarda en el periodo seleccionado la frecuencia-periodo y las fechas capturadas. El periodo
        /// se lee de nuevo de la base, asi que solo cambian esos cuatro campos.
        /// </summary>
        private void EditarSimpleButton_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                ENT.CLS_CalendarizacionEmpresaINFO l_Seleccionado = PeriodoSeleccionado();
                if (l_Seleccionado == null)
                    throw new Exception("Debe seleccionar un periodo.");
                if (string.IsNullOrWhiteSpace(FrecPecTextBox.Text))
                {
                    FrecPecTextBox.Focus();
                    throw new Exception("Debe capturar la frecuencia-periodo.");
                }
                if (FechaInicioDateTimePicker.Value.Date > FechaFinalDateTimePicker.Value.Date)
                    throw new Exception("La fecha de inicio no puede ser posterior a la fecha final.");

                ENT.CLS_CalendarizacionEmpresaINFO l_Periodo = CalendarioBAL.GetEntityObject(l_Seleccionado.Id);
                if (l_Periodo == null)
                {
                    CargarPeriodos();
                    throw new Exception("El periodo ya no existe.");
                }
                l_Periodo.Frec_Pec = FrecPecTextBox.Text.Trim();
                l_Periodo.Fecha = FechaDateTimePicker.Value.Date;
                l_Periodo.Fechainicio = FechaInicioDateTimePicker.Value.Date;
                l_Periodo.FechaFinal = FechaFinalDateTimePicker.Value.Date;
                CalendarioBAL.Update(l_Periodo);
                CargarPeriodos();
                SeleccionarPeriodo(l_Periodo.Id);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>Baja logica del periodo seleccionado, confirmada por el usuario.</summary>
        private void EliminarSimpleButton_Click(object sender, EventArgs e)
        {
            try
            {
                ENT.CLS_CalendarizacionEmpresaINFO l_Periodo = PeriodoSeleccionado();
                if (l_Periodo == null)
                    throw new Exception("Debe seleccionar un periodo.");
                if (MessageBox.Show(string.Format("¿Desea eliminar el periodo {0} del año {1}?", l_Periodo.Frec_Pec, l_Periodo.Anio),
                    "Eliminar periodo", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                CalendarioBAL.Delete(l_Periodo);
                CargarPeriodos();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void CerrarSimpleButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        /// <summary>Llena la lista con los periodos del año; cada renglon guarda su periodo en Tag.</summary>
        private void CargarPeriodos()
        {
            PeriodosDataGridView.Rows.Clear();
            foreach (var l_Periodo in CalendarioBAL.GetEntityObjects((int)AnioNumericUpDown.Value))
            {
                int l_Renglon = PeriodosDataGridView.Rows.Add(l_Periodo.Frecuencia, l_Periodo.Periodo, l_Periodo.Frec_Pec, l_Periodo.Mes,
                    l_Periodo.Fechainicio, l_Periodo.FechaFinal, l_Periodo.Fecha);
                PeriodosDataGridView.Rows[l_Renglon].Tag = l_Periodo;
            }
            PeriodosDataGridView_SelectionChanged(PeriodosDataGridView, EventArgs.Empty);
        }

        private void SeleccionarPeriodo(int p_Id)
        {
            foreach (DataGridViewRow l_Renglon in PeriodosDataGridView.Rows)
            {
                ENT.CLS_CalendarizacionEmpresaINFO l_Periodo = l_Renglon.Tag as ENT.CLS_CalendarizacionEmpresaINFO;
                if (l_Periodo != null && l_Periodo.Id == p_Id)
                {
                    PeriodosDataGridView.CurrentCell = l_Renglon.Cells[0];
                    l_Renglon.Selected = true;
                    return;
                }
            }
        }

        /// <summary>El periodo del renglon seleccionado, o del renglon actual; null cuando no hay.</summary>
        private ENT.CLS_CalendarizacionEmpresaINFO PeriodoSeleccionado()
        {
            DataGridViewRow l_Renglon = PeriodosDataGridView.SelectedRows.Count > 0 ? PeriodosDataGridView.SelectedRows[0] : PeriodosDataGridView.CurrentRow;
            return l_Renglon == null ? null : l_Renglon.Tag as ENT.CLS_CalendarizacionEmpresaINFO;
        }

        private string FrecuenciaSeleccionada()
        {
            string l_Frecuencia = FrecuenciaComboBoxEdit.SelectedItem as string;
            if (string.IsNullOrEmpty(l_Frecuencia))
            {
                FrecuenciaComboBoxEdit.Focus();
                throw new Exception("Debe seleccionar una frecuencia.");
            }
            return l_Frecuencia;
        }

        private static void MostrarFecha(DateTimePicker p_Editor, DateTime p_Fecha)
        {
            if (p_Fecha >= p_Editor.MinDate && p_Fecha <= p_Editor.MaxDate)
                p_Editor.Value = p_Fecha;
        }
    }
}
