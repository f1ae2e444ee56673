using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using AuditaNETCoreCalmera.EntityObjects;

namespace AuditaNETCalmera.Forms.Grupos
{
    /// <summary>
    /// Crea un grupo con nombre con los documentos seleccionados en la busqueda.
    /// </summary>
    public partial class xANC300010 : XtraForm
    {
        public xANC300010()
        {
            InitializeComponent();
        }

        /// <summary>
        /// La busqueda la asigna; los objetos de negocio de CurrentSettings ya son los de este
        /// satelite, asi que la forma no la necesita para guardar.
        /// </summary>
        public SatelliteType CurrentSatellite { get; set; }
        public GeneralSettings CurrentSettings { get; set; }
        public List<CLS_gMaestraInfo> gMaestraList { get; set; }

        #region Eventos de la forma

        private void xANC300010_Load(object sender, EventArgs e)
        {
            try
            {
                DocumentosLabelControl.Text = string.Format("Documentos que se agregan al grupo: {0}", Documentos().Count);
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
        /// Sin nombre solo avisa y no guarda nada. Con nombre da de alta el grupo y le agrega los
        /// documentos.
        /// </summary>
        private void AceptarSimpleButton_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                string l_Nombre = NombreTextBox.Text.Trim();
                if (string.IsNullOrEmpty(l_Nombre))
                {
                    NombreTextBox.Focus();
                    throw new Exception("Debe capturar el nombre del grupo.");
                }
                int l_IdGrupo = this.CurrentSettings.GruposNombresBAL.Insert(l_Nombre);
                this.CurrentSettings.GruposBAL.Insert(l_IdGrupo, Documentos());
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

        /// <summary>Los documentos de la lista; un renglon de la busqueda sin documento llega como null y se omite.</summary>
        private List<CLS_gMaestraInfo> Documentos()
        {
            if (this.gMaestraList == null)
                return new List<CLS_gMaestraInfo>();
            return this.gMaestraList.Where(l_Documento => l_Documento != null).ToList();
        }
    }
}
