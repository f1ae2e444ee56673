using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace LORVAVEX.MINETRA.WinForms
{
    /// <summary>
    /// Forma base de los programas: el ribbon arriba, el panel de trabajo (ClientPanel) y la barra de
    /// estado con el nombre de la forma, el mensaje del programa y su barra de avance. bStart y
    /// bEnableEvents evitan que los eventos se disparen mientras la forma se prepara.
    /// </summary>
    public class eBookGeneralRibbonForm : RibbonForm
    {
        protected RibbonControl RibbonControl = new RibbonControl();
        protected PanelControl ClientPanel = new PanelControl { Dock = DockStyle.Fill };
        protected ImageCollection GeneralSmallImageCollection = new ImageCollection();
        protected RepositoryItemProgressBar RepositoryItemProgressBar1 = new RepositoryItemProgressBar();
        protected BarStaticItem FormNameBarStaticItem = new BarStaticItem();
        private readonly BarStaticItem m_MessageBarStaticItem = new BarStaticItem();
        private readonly BarEditItem m_ProgressBarEditItem = new BarEditItem();
        protected bool bStart = true;
        protected bool bEnableEvents = true;

        public string DescripcionFormulario { get; set; }
        public DateTime FechaCreacionFormulario { get; set; }
        public DateTime FechaModificacionFormulario { get; set; }
        public string ProgramadorAutor { get; set; }
        public string ProgramadorUltimaModificación { get; set; }

        public eBookGeneralRibbonForm()
        {
            m_ProgressBarEditItem.Edit = RepositoryItemProgressBar1;
            RibbonControl.Images = GeneralSmallImageCollection;
            RibbonControl.Items.AddRange(new BarItem[] { FormNameBarStaticItem, m_MessageBarStaticItem, m_ProgressBarEditItem });
            var l_StatusBar = new RibbonStatusBar { Ribbon = RibbonControl };
            l_StatusBar.ItemLinks.Add(FormNameBarStaticItem);
            l_StatusBar.ItemLinks.Add(m_MessageBarStaticItem);
            l_StatusBar.ItemLinks.Add(m_ProgressBarEditItem);
            Controls.Add(ClientPanel);
            Ribbon = RibbonControl;
            StatusBar = l_StatusBar;
        }

        /// <summary>Muestra el mensaje en la barra de estado; sin mensaje, la barra queda libre.</summary>
        public void SetProgramMessage(string p_Message = "")
        {
            m_MessageBarStaticItem.Caption = p_Message;
            m_ProgressBarEditItem.EditValue = string.IsNullOrEmpty(p_Message) ? 0 : 50;
        }
    }
}
