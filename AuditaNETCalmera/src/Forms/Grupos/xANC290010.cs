using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using AuditaNETCoreCalmera.EntityObjects;

namespace AuditaNETCalmera.Forms.Grupos
{
    /// <summary>
    /// Los grupos de documentos del satelite; al elegir uno muestra sus documentos.
    /// </summary>
    public partial class xANC290010 : XtraForm
    {
        /// <summary>Los grupos en el orden de la lista: el indice de la lista es el de esta.</summary>
        private List<CLS_GruposNombresInfo> m_Grupos = new List<CLS_GruposNombresInfo>();

        public xANC290010()
        {
            InitializeComponent();
        }

        /// <summary>
        /// La busqueda la asigna; los objetos de negocio de CurrentSettings ya son los de este
        /// satelite, asi que la forma no la necesita para consultar.
        /// </summary>
        public SatelliteType CurrentSatellite { get; set; }
        public GeneralSettings CurrentSettings { get; set; }

        #region Eventos de la forma

        private void xANC290010_Load(object sender, EventArgs e)
        {
            try
            {
                DocumentosGridControl.DataSource = TablaDocumentos();
                m_Grupos = this.CurrentSettings.GruposNombresBAL.GetEntityObjects();
                GruposListBox.Items.Clear();
                foreach (var l_Grupo in m_Grupos)
                    GruposListBox.Items.Add(string.Format("{0}  ({1:dd/MM/yyyy}, {2})", l_Grupo.Nombre, l_Grupo.Fecha, l_Grupo.Usuario));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Muestra los documentos del grupo elegido. Un documento que ya no existe en la maestra no
        /// se muestra.
        /// </summary>
        private void GruposListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                DataTable l_Tabla = TablaDocumentos();
                if (GruposListBox.SelectedIndex >= 0)
                {
                    foreach (int l_Id in this.CurrentSettings.GruposBAL.GetDocumentos(m_Grupos[GruposListBox.SelectedIndex].Id))
                    {
                        CLS_gMaestraInfo l_Documento = this.CurrentSettings.m_gMaestraBAL.GetEntityObject(l_Id);
                        if (l_Documento != null)
                            l_Tabla.Rows.Add(l_Documento.uuid, l_Documento.Serie, l_Documento.Folio, l_Documento.Origen, l_Documento.RFCEmisor, l_Documento.Total);
                    }
                }
                DocumentosGridControl.DataSource = l_Tabla;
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

        private void CerrarSimpleButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        /// <summary>Tabla vacia con las columnas del grid de documentos.</summary>
        private static DataTable TablaDocumentos()
        {
            DataTable l_Tabla = new DataTable("Documentos");
            l_Tabla.Columns.Add("UUID", typeof(string));
            l_Tabla.Columns.Add("Serie", typeof(string));
            l_Tabla.Columns.Add("Folio", typeof(string));
            l_Tabla.Columns.Add("Origen", typeof(string));
            l_Tabla.Columns.Add("RFCEmisor", typeof(string));
            l_Tabla.Columns.Add("Total", typeof(double));
            return l_Tabla;
        }
    }
}
