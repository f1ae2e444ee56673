using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace LORVAVEX.MINETRA.WinForms
{
    /// <summary>
    /// Avance de un proceso: muestra los renglones de su tabla de progreso conforme se agregan.
    /// </summary>
    public class xFrmProgress : Form
    {
        private readonly DataGridView m_Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        public xFrmProgress(DataTable p_ProgressTable)
        {
            Text = "Progreso";
            ClientSize = new Size(640, 320);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(m_Grid);
            m_Grid.DataSource = p_ProgressTable;
            p_ProgressTable.RowChanged += (s, e) => m_Grid.Refresh();
        }
    }
}
