using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.WinForms.eBook;

namespace AuditaNETCalmera.Forms
{
    /// <summary>
    /// Los reportes del programa: al elegir uno pide sus preguntas y Ejecutar lo corre con las
    /// respuestas, en el orden de las preguntas.
    /// </summary>
    public partial class xANC320010 : XtraForm
    {
        /// <summary>Los reportes en el orden del combo: el indice del combo es el de la lista.</summary>
        private List<CLS_ReportInfo> m_Reportes = new List<CLS_ReportInfo>();
        /// <summary>Las preguntas del reporte elegido y, en el mismo orden, el editor de cada una.</summary>
        private List<CLS_ReportQuestionInfo> m_Preguntas = new List<CLS_ReportQuestionInfo>();
        private List<Control> m_Editores = new List<Control>();
        private bool m_ShowConfigurationButtons;

        public xANC320010()
        {
            InitializeComponent();
        }

        /// <summary>Muestra u oculta el boton "Ver SQL".</summary>
        public bool ShowConfigurationButtons
        {
            get { return m_ShowConfigurationButtons; }
            set
            {
                m_ShowConfigurationButtons = value;
                VerSQLSimpleButton.Visible = value;
            }
        }

        /// <summary>El programa cuyos reportes se listan ("AuditaNET" o "Guardata").</summary>
        public string _ProgramName { get; set; }

        #region Eventos de la forma

        private void xANC320010_Load(object sender, EventArgs e)
        {
            try
            {
                m_Reportes = new CLS_ReportBAL().GetReports(this._ProgramName);
                List<object> l_Nombres = new List<object>();
                foreach (var l_Reporte in m_Reportes)
                    l_Nombres.Add(l_Reporte.Name);
                ReportesComboBoxEdit.Properties.Items.Clear();
                ReportesComboBoxEdit.Properties.Items.AddRange(l_Nombres.ToArray());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>Pone una etiqueta y un editor por cada pregunta del reporte elegido.</summary>
        private void ReportesComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                PreguntasPanel.Controls.Clear();
                m_Preguntas.Clear();
                m_Editores.Clear();
                DescripcionLabelControl.Text = string.Empty;
                int l_Indice = ReportesComboBoxEdit.SelectedIndex;
                if (l_Indice < 0)
                    return;

                DescripcionLabelControl.Text = m_Reportes[l_Indice].Description;
                m_Preguntas.AddRange(new CLS_ReportBAL().GetQuestions(m_Reportes[l_Indice].Id));
                int l_Top = 8;
                foreach (var l_Pregunta in m_Preguntas)
                {
                    // Las preguntas obligatorias llevan un asterisco.
                    LabelControl l_Etiqueta = new LabelControl();
                    l_Etiqueta.Location = new Point(8, l_Top + 3);
                    l_Etiqueta.Text = l_Pregunta.Obligatorio ? l_Pregunta.FilterPrompt + " *" : l_Pregunta.FilterPrompt;

                    Control l_Editor;
                    if (TipoDe(l_Pregunta) == "FECHA")
                    {
                        // Una fecha opcional lleva casilla: sin marcar, la pregunta queda vacia.
                        DateTimePicker l_Fecha = new DateTimePicker();
                        l_Fecha.Format = DateTimePickerFormat.Short;
                        l_Fecha.ShowCheckBox = !l_Pregunta.Obligatorio;
                        if (l_Fecha.ShowCheckBox)
                            l_Fecha.Checked = false;
                        l_Editor = l_Fecha;
                    }
                    else
                    {
                        l_Editor = new TextBox();
                    }
                    l_Editor.Name = l_Pregunta.FilterName;
                    l_Editor.Location = new Point(220, l_Top);
                    l_Editor.Width = 200;

                    PreguntasPanel.Controls.Add(l_Etiqueta);
                    PreguntasPanel.Controls.Add(l_Editor);
                    m_Editores.Add(l_Editor);
                    l_Top += 28;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Revisa las respuestas en el orden de las preguntas: la primera obligatoria sin valor, o un
        /// numero que no lo es, se avisa y el reporte no se corre.
        /// </summary>
        private void EjecutarSimpleButton_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                int l_Indice = ReportesComboBoxEdit.SelectedIndex;
                if (l_Indice < 0)
                {
                    ReportesComboBoxEdit.Focus();
                    throw new Exception("Debe seleccionar un reporte.");
                }
                ArrayList l_Valores = new ArrayList();
                for (int i = 0; i < m_Preguntas.Count; i++)
                {
                    object l_Valor = ValorDe(m_Preguntas[i], m_Editores[i]);
                    if (l_Valor == DBNull.Value && m_Preguntas[i].Obligatorio)
                    {
                        m_Editores[i].Focus();
                        throw new Exception(string.Format("Debe capturar {0}.", m_Preguntas[i].FilterPrompt));
                    }
                    l_Valores.Add(l_Valor);
                }
                // Destino 0: el reporte se muestra en pantalla.
                new CLS_Report().PerformReport(m_Reportes[l_Indice].Id, l_Valores, 0);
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

        private void VerSQLSimpleButton_Click(object sender, EventArgs e)
        {
            try
            {
                int l_Indice = ReportesComboBoxEdit.SelectedIndex;
                if (l_Indice < 0)
                    throw new Exception("Debe seleccionar un reporte.");
                MessageBox.Show(m_Reportes[l_Indice].SQLStatement, m_Reportes[l_Indice].Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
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

        private static string TipoDe(CLS_ReportQuestionInfo p_Pregunta)
        {
            return (p_Pregunta.FieldType ?? string.Empty).Trim().ToUpperInvariant();
        }

        /// <summary>
        /// El valor de una respuesta: FECHA da la fecha, NUMERO un decimal y TEXTO o CLAVE el texto;
        /// una respuesta vacia da DBNull.Value.
        /// </summary>
        private static object ValorDe(CLS_ReportQuestionInfo p_Pregunta, Control p_Editor)
        {
            DateTimePicker l_Fecha = p_Editor as DateTimePicker;
            if (l_Fecha != null)
                return l_Fecha.ShowCheckBox && !l_Fecha.Checked ? DBNull.Value : (object)l_Fecha.Value.Date;

            string l_Texto = p_Editor.Text.Trim();
            if (l_Texto.Length == 0)
                return DBNull.Value;
            if (TipoDe(p_Pregunta) == "NUMERO")
            {
                decimal l_Numero;
                if (!decimal.TryParse(l_Texto, NumberStyles.Number, CultureInfo.CurrentCulture, out l_Numero))
                    throw new Exception(string.Format("{0} debe ser un número.", p_Pregunta.FilterPrompt));
                return l_Numero;
            }
            return l_Texto;
        }
    }
}
