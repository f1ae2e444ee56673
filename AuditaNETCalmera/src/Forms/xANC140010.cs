using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using AuditaNETCoreCalmera.EntityObjects;

namespace AuditaNETCalmera.Forms
{
    /// <summary>
    /// Asigna una agrupacion del satelite a los documentos seleccionados en la busqueda.
    /// </summary>
    public partial class xANC140010 : XtraForm
    {
        /// <summary>Las agrupaciones en el orden del combo: el indice del combo es el de la lista.</summary>
        private List<CLS_AgrupacionesInfo> m_Agrupaciones = new List<CLS_AgrupacionesInfo>();

        public xANC140010()
        {
            InitializeComponent();
        }

        public List<CLS_gMaestraInfo> gMaestraInfoList { get; set; }
        public GeneralSettings CurrentSettings { get; set; }

        #region Eventos de la forma

        private void xANC140010_Load(object sender, EventArgs e)
        {
            try
            {
                // Los objetos de negocio de CurrentSettings ya son los del satelite con que se trabaja.
                m_Agrupaciones = this.CurrentSettings.AgrupacionesBAL.GetEntityObjects();
                AgrupacionComboBox.Items.Clear();
                foreach (var l_Agrupacion in m_Agrupaciones)
                    AgrupacionComboBox.Items.Add(l_Agrupacion.Nombre);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void CancelarSimpleButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Sin agrupacion elegida solo avisa y no guarda nada. Cada documento se guarda por separado:
        /// si uno falla, los anteriores quedan guardados y la forma sigue abierta con el mensaje.
        /// </summary>
        private void AceptarSimpleButton_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                if (AgrupacionComboBox.SelectedIndex < 0)
                {
                    AgrupacionComboBox.Focus();
                    throw new Exception("Debe seleccionar una agrupación.");
                }
                int l_AgrupacionId = m_Agrupaciones[AgrupacionComboBox.SelectedIndex].Id;
                if (this.gMaestraInfoList != null)
                {
                    foreach (var l_Documento in this.gMaestraInfoList)
                    {
                        // Un renglon de la busqueda sin documento llega como null y se omite.
                        if (l_Documento == null)
                            continue;
                        l_Documento.AgrupacionId = l_AgrupacionId;
                        this.CurrentSettings.m_gMaestraBAL.Save(l_Documento, null, null);
                    }
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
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

        #endregion
    }
}
