using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace AuditaNETCalmera.Forms
{
    /// <summary>
    /// Muestra, solo para leer, el XML de un documento. La busqueda tambien la usa para el acuse de
    /// cancelacion: lo pone en la propiedad XML del documento que le entrega.
    /// </summary>
    public partial class xANV100010 : XtraForm
    {
        public xANV100010()
        {
            InitializeComponent();
        }

        public CLS_gMaestraInfo gMaestraInfo { get; set; }

        #region Eventos de la forma

        private void xANV100010_Load(object sender, EventArgs e)
        {
            try
            {
                if (this.gMaestraInfo != null)
                {
                    this.Text = string.Format("XML del comprobante {0}", this.gMaestraInfo.uuid);
                    XMLTextBox.Text = FormatearXML(this.gMaestraInfo.XML);
                    // Sin seleccion, el texto se muestra desde el principio.
                    XMLTextBox.Select(0, 0);
                }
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

        /// <summary>
        /// Regresa el XML con sangria cuando se puede leer como XML (conserva su declaracion); si no
        /// se puede, lo regresa tal como viene.
        /// </summary>
        private static string FormatearXML(string p_XML)
        {
            if (string.IsNullOrWhiteSpace(p_XML))
                return p_XML ?? string.Empty;
            try
            {
                XDocument l_Documento = XDocument.Parse(p_XML);
                string l_Texto = l_Documento.ToString();
                if (l_Documento.Declaration != null)
                    l_Texto = l_Documento.Declaration.ToString() + Environment.NewLine + l_Texto;
                return l_Texto;
            }
            catch (XmlException)
            {
                return p_XML;
            }
        }
    }
}
