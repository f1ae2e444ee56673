using System.Linq;
using DevExpress.XtraGrid.Views.Grid;

namespace LORVAVEX.MINETRA.WinForms.Common.Classes
{
    /// <summary>
    /// Seleccion de renglones de un GridView con casillas: los renglones de datos marcados.
    /// </summary>
    public class GridCheckBoxRowSelector
    {
        private readonly GridView m_View;

        public GridCheckBoxRowSelector(GridView p_View)
        {
            m_View = p_View;
            m_View.OptionsSelection.MultiSelect = true;
            m_View.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
        }

        private int[] SelectedRows => m_View.GetSelectedRows().Where(h => h >= 0).ToArray();

        public int SelectedCount => SelectedRows.Length;

        /// <summary>Verdadero cuando estan marcados todos los renglones de datos que se ven.</summary>
        public bool IsSelectedAll => SelectedCount > 0 && SelectedCount == m_View.DataRowCount;

        /// <summary>El renglon marcado numero p_Index (un DataRowView cuando el grid muestra un DataTable).</summary>
        public object GetSelectedRow(int p_Index) => m_View.GetRow(SelectedRows[p_Index]);

        public void ClearSelection() => m_View.ClearSelection();
    }
}
