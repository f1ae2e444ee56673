/*
 * Shows a bordered white panel on an owner form while a process runs, with a bold caption above a
 * description. Show fills in the text, centers the panel and reveals it. Hide only hides it, so
 * one instance can be reused.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LORVAVEX.PROCNASA.Controls
{
    /// <summary>
    /// Aviso de espera sobre una forma mientras corre un proceso: un titulo y una descripcion.
    /// </summary>
    public class CTRL_LoadingSplash
    {
        private readonly Panel m_Panel = new Panel { Size = new Size(320, 64), BorderStyle = BorderStyle.FixedSingle, BackColor = Color.White, Visible = false };
        private readonly Label m_Caption = new Label { Dock = DockStyle.Top, Height = 24, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold), TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label m_Description = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public CTRL_LoadingSplash(Form p_Owner)
        {
            m_Panel.Controls.Add(m_Description);
            // The fill-docked description is added before the top-docked caption. This lets the
            // caption take the top 24 pixels and the description fill the rest.
            m_Panel.Controls.Add(m_Caption);
            p_Owner.Controls.Add(m_Panel);
        }

        public void Show(string p_Caption, string p_Description)
        {
            m_Caption.Text = p_Caption;
            m_Description.Text = p_Description;
            var l_Area = m_Panel.Parent.ClientSize;
            // Centers the panel on the parent's client area. For example, an 800x600 area places
            // the 320x64 panel at (240, 268).
            m_Panel.Location = new Point((l_Area.Width - m_Panel.Width) / 2, (l_Area.Height - m_Panel.Height) / 2);
            m_Panel.Visible = true;
            m_Panel.BringToFront();
            m_Panel.Refresh();
        }

        public void Hide()
        {
            m_Panel.Visible = false;
        }
    }
}
