// Stand-in for the DevExpress WinForms controls (replacement written for this project; not DevExpress code).
// The grid control: draws its main GridView with a DataGridView (group rows, group footers, check boxes),
// a find panel, an auto-filter strip and a footer of column totals.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Shows the main GridView through a WinForms DataGridView. When no initialization is pending,
    /// RefreshView rebuilds the grid's columns, but only when their signature changes, and always
    /// rebuilds its rows from the view's display rows. The find panel, the filter strip and the
    /// footer are separate panels that are kept lined up with the on-screen column positions.
    /// Clicks, selection changes, column drags and resizes are passed back to the view, and a
    /// layout change is reported only after the mouse button is released.
    /// </summary>
    public class GridControl : Control, System.ComponentModel.ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;

        readonly DataGridView grid = new DataGridView();
        readonly Panel findPanel = new Panel { Dock = DockStyle.Top, Height = 30, Visible = false };
        readonly TextBox findBox = new TextBox { Location = new Point(60, 4), Width = 260 };
        readonly Panel filterStrip = new Panel { Dock = DockStyle.Top, Height = 22, Visible = false };
        readonly Panel footer = new Panel { Dock = DockStyle.Bottom, Height = 22, Visible = false, BackColor = SystemColors.Control };
        readonly Dictionary<GridColumn, TextBox> filterBoxes = new Dictionary<GridColumn, TextBox>();
        List<GridColumn> shownColumns = new List<GridColumn>();
        string columnSignature;
        bool rebuilding, refreshPending, checkColumn, userGesture, layoutChanged;
        int initCount;
        object dataSource;
        BaseView mainView;

        public GridControl()
        {
            Size = new Size(400, 200);
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToOrderColumns = true;
            grid.AllowUserToResizeRows = false;
            // The DataGridView is always read-only here, so no cell is edited in place whatever
            // the view's behavior options say, unlike DevExpress, where an editable view lets the
            // user edit cells.
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.BorderStyle = BorderStyle.None;
            grid.BackgroundColor = SystemColors.Window;
            grid.CellPainting += PaintSpanningCell;
            grid.RowPostPaint += PaintSpanningText;
            grid.CellMouseClick += OnCellMouseClick;
            grid.SelectionChanged += (s, e) => { if (!rebuilding && !checkColumn && View != null) View.SetSelectedHandles(SelectedGridHandles()); };
            grid.ColumnWidthChanged += (s, e) => OnUserColumnChange(e.Column, true);
            grid.ColumnDisplayIndexChanged += (s, e) => OnUserColumnChange(e.Column, false);
            grid.Scroll += (s, e) => { PlaceFilterBoxes(); footer.Invalidate(); };
            grid.Click += (s, e) => OnClick(e);
            grid.MouseDown += (s, e) => userGesture = true;
            grid.MouseUp += (s, e) => BeginInvoke((Action)EndUserGesture);
            footer.Paint += PaintFooter;
            filterStrip.Resize += (s, e) => PlaceFilterBoxes();

            var close = new Button { Text = "X", Location = new Point(4, 3), Size = new Size(24, 23) };
            close.Click += (s, e) => View?.HideFindPanel();
            var find = new Button { Text = "Buscar", Location = new Point(326, 3), Size = new Size(70, 23) };
            find.Click += (s, e) => View?.SetFindText(findBox.Text);
            var clear = new Button { Text = "Limpiar", Location = new Point(400, 3), Size = new Size(70, 23) };
            clear.Click += (s, e) => findBox.Text = "";
            findBox.TextChanged += (s, e) => View?.SetFindText(findBox.Text);
            findPanel.Controls.AddRange(new Control[] { close, new Label { Text = "Buscar:", Location = new Point(30, 7), AutoSize = true }, findBox, find, clear });

            Controls.Add(grid);
            Controls.Add(footer);
            Controls.Add(filterStrip);
            Controls.Add(findPanel);
        }

        /// <summary>A DataTable, a DataView or a list; its rows are shown by the main view.</summary>
        public object DataSource
        {
            get => dataSource;
            set { dataSource = value; View?.BindSource(); }
        }

        public BaseView MainView
        {
            get => mainView;
            set
            {
                mainView = value;
                if (value != null) value.GridControl = this;
                columnSignature = null;
                View?.BindSource();
            }
        }

        public IDXMenuManager MenuManager { get; set; }
        public GridLevelTree LevelTree { get; } = new GridLevelTree();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();

        GridView View => mainView as GridView;

        void System.ComponentModel.ISupportInitialize.BeginInit() => initCount++;

        void System.ComponentModel.ISupportInitialize.EndInit()
        {
            if (initCount > 0) initCount--;
            RefreshView();
        }

        /// <summary>Writes the visible columns and the filtered, sorted rows of the main view to an .xlsx file.</summary>
        public void ExportToXlsx(string filePath)
        {
            var view = View ?? throw new InvalidOperationException("The grid has no view to export.");
            var columns = view.ExportColumns();
            using (var book = new XLWorkbook())
            {
                var sheet = book.Worksheets.Add("Datos");
                for (int c = 0; c < columns.Count; c++)
                {
                    sheet.Cell(1, c + 1).SetValue(columns[c].GetCaption());
                    sheet.Cell(1, c + 1).Style.Font.Bold = true;
                }
                for (int h = 0; h < view.DataRowCount; h++)
                    for (int c = 0; c < columns.Count; c++)
                    {
                        object value = view.GetRowCellValue(h, columns[c]);
                        var cell = sheet.Cell(h + 2, c + 1);
                        if (value is string text) cell.SetValue(text);
                        else if (value is DateTime || value is bool || value is IConvertible && !(value is DBNull)) cell.Value = value;
                    }
                book.SaveAs(filePath);
            }
        }

        // ---- drawing the view ----

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            RefreshView();
        }

        internal void ScheduleRefresh()
        {
            if (!IsHandleCreated) return;
            if (refreshPending) return;
            refreshPending = true;
            BeginInvoke((Action)(() => { refreshPending = false; RefreshView(); }));
        }

        internal void RefreshView()
        {
            var view = View;
            if (view == null || initCount > 0 || view.initCount > 0) return;
            rebuilding = true;
            try
            {
                findPanel.Visible = view.IsFindPanelVisible;
                if (!view.IsFindPanelVisible && findBox.Text.Length > 0) findBox.Text = "";
                filterStrip.Visible = view.OptionsView.ShowAutoFilterRow;
                footer.Visible = view.OptionsView.ShowFooter;
                grid.MultiSelect = view.OptionsSelection.MultiSelect;
                BuildColumns(view);
                BuildRows(view);
            }
            finally { rebuilding = false; }
            PlaceFilterBoxes();
            footer.Invalidate();
        }

        void BuildColumns(GridView view)
        {
            var columns = view.DisplayedColumns();
            bool check = view.CheckBoxSelect;
            string signature = check + "|" + view.OptionsView.ColumnAutoWidth + "|" +
                string.Join("|", columns.Select(c => c.GetHashCode() + ":" + c.GetCaption() + ":" + c.Width));
            if (signature == columnSignature) return;
            columnSignature = signature;
            checkColumn = check;
            shownColumns = columns;
            grid.Rows.Clear();
            grid.Columns.Clear();
            grid.AutoSizeColumnsMode = view.OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            if (check) grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "", Width = 28, Frozen = true, Resizable = DataGridViewTriState.False, SortMode = DataGridViewColumnSortMode.NotSortable, AutoSizeMode = DataGridViewAutoSizeColumnMode.None });
            foreach (var c in columns)
            {
                var type = Nullable.GetUnderlyingType(view.FieldType(c)) ?? view.FieldType(c);
                bool numeric = type.IsPrimitive && type != typeof(bool) || type == typeof(decimal);
                var column = new DataGridViewTextBoxColumn { HeaderText = c.GetCaption(), Width = c.Width, Tag = c, SortMode = DataGridViewColumnSortMode.NotSortable };
                if (numeric) column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                grid.Columns.Add(column);
            }
            foreach (var box in filterBoxes.Values) box.Dispose();
            filterBoxes.Clear();
            foreach (var c in columns)
            {
                var box = new TextBox { Text = view.AutoFilterText(c) };
                var column = c;
                box.TextChanged += (s, e) => View?.SetAutoFilter(column, box.Text);
                filterBoxes[c] = box;
                filterStrip.Controls.Add(box);
            }
        }

        void BuildRows(GridView view)
        {
            int first = checkColumn ? 1 : 0;
            int top = grid.FirstDisplayedScrollingRowIndex;
            grid.Rows.Clear();
            if (grid.Columns.Count == 0) return;
            var rows = new List<DataGridViewRow>();
            foreach (var line in view.BuildDisplayRows(false))
            {
                var row = new DataGridViewRow { Tag = line };
                row.CreateCells(grid);
                if (line.Kind == RowKind.Data)
                {
                    for (int i = 0; i < shownColumns.Count; i++) row.Cells[first + i].Value = view.DataCellText(line.Handle, shownColumns[i]);
                    if (checkColumn) row.Cells[0].Value = view.IsSelected(line.Handle);
                }
                else if (line.Kind == RowKind.GroupFooter)
                {
                    for (int i = 0; i < shownColumns.Count; i++) row.Cells[first + i].Value = view.GroupFooterText(line.Group, shownColumns[i]);
                    row.DefaultCellStyle.BackColor = SystemColors.Control;
                }
                else
                {
                    if (first < row.Cells.Count) row.Cells[first].Value = line.Text;
                    if (line.Kind == RowKind.Group)
                    {
                        row.DefaultCellStyle.BackColor = Color.Gainsboro;
                        row.DefaultCellStyle.Font = new Font(Font, FontStyle.Bold);
                        if (checkColumn) row.Cells[0].Value = view.IsGroupSelected(line.Group);
                    }
                    else row.DefaultCellStyle.ForeColor = Color.SteelBlue;
                }
                if (line.Kind == RowKind.Data || line.Kind == RowKind.Group)
                {
                    var look = view.RowAppearance(line.Handle);
                    if (!look.BackColor.IsEmpty) row.DefaultCellStyle.BackColor = look.BackColor;
                    if (!look.ForeColor.IsEmpty) row.DefaultCellStyle.ForeColor = look.ForeColor;
                    if (look.Options.UseFont && look.Font != null) row.DefaultCellStyle.Font = look.Font;
                }
                rows.Add(row);
            }
            grid.Rows.AddRange(rows.ToArray());
            if (top > 0 && top < grid.Rows.Count) grid.FirstDisplayedScrollingRowIndex = top;
        }

        DisplayRow LineAt(int rowIndex) => rowIndex >= 0 && rowIndex < grid.Rows.Count ? grid.Rows[rowIndex].Tag as DisplayRow : null;

        bool IsSpanning(DisplayRow line) => line != null && (line.Kind == RowKind.Group || line.Kind == RowKind.Preview);

        void PaintSpanningCell(object sender, DataGridViewCellPaintingEventArgs e)
        {
            var line = LineAt(e.RowIndex);
            if (!IsSpanning(line) || checkColumn && e.ColumnIndex == 0) return;
            using (var back = new SolidBrush(e.CellStyle.BackColor)) e.Graphics.FillRectangle(back, e.CellBounds);
            e.Graphics.DrawLine(SystemPens.ControlDark, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right, e.CellBounds.Bottom - 1);
            e.Handled = true;
        }

        void PaintSpanningText(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            var line = LineAt(e.RowIndex);
            if (!IsSpanning(line)) return;
            bool group = line.Kind == RowKind.Group;
            int x = (checkColumn ? grid.Columns[0].Width : 0) + 4 + (group ? line.Group.Level * 16 : 16);
            var bounds = new Rectangle(e.RowBounds.Left + x, e.RowBounds.Top, Math.Max(0, e.RowBounds.Width - x), e.RowBounds.Height);
            string text = group ? (View != null && View.IsExpanded(line.Group) ? "[-] " : "[+] ") + line.Text : line.Text;
            var style = grid.Rows[e.RowIndex].DefaultCellStyle;
            TextRenderer.DrawText(e.Graphics, text, style.Font ?? grid.Font, bounds, style.ForeColor.IsEmpty ? grid.ForeColor : style.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var view = View;
            if (view == null || e.Button != MouseButtons.Left) return;
            // A header click only toggles the select-all check box; clicking any other header does
            // not sort, unlike DevExpress, where a header click sorts by that column by default.
            if (e.RowIndex < 0)
            {
                if (checkColumn && e.ColumnIndex == 0) BeginInvoke((Action)(() => { if (view.SelectedRowsCount == view.DataRowCount) view.ClearSelection(); else view.SelectAll(); }));
                return;
            }
            var line = LineAt(e.RowIndex);
            if (line == null) return;
            if (checkColumn && e.ColumnIndex == 0) view.ToggleSelected(line);
            else if (line.Kind == RowKind.Group) BeginInvoke((Action)(() => view.ToggleExpanded(line.Group)));
        }

        /// <summary>Shows the selection in the check boxes after it changed.</summary>
        internal void RefreshSelection()
        {
            var view = View;
            if (view == null || !checkColumn) return;
            foreach (DataGridViewRow row in grid.Rows)
            {
                var line = row.Tag as DisplayRow;
                if (line?.Kind == RowKind.Data) row.Cells[0].Value = view.IsSelected(line.Handle);
                else if (line?.Kind == RowKind.Group) row.Cells[0].Value = view.IsGroupSelected(line.Group);
            }
        }

        IEnumerable<int> SelectedGridHandles() =>
            grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Tag as DisplayRow).Where(l => l?.Kind == RowKind.Data).Select(l => l.Handle);

        internal int FocusedHandle()
        {
            var line = grid.CurrentRow?.Tag as DisplayRow;
            return line == null || line.Kind == RowKind.Preview || line.Kind == RowKind.GroupFooter ? InvalidRowHandle : line.Handle;
        }

        internal void FocusHandle(int handle)
        {
            foreach (DataGridViewRow row in grid.Rows)
            {
                var line = row.Tag as DisplayRow;
                if (line == null || line.Handle != handle || line.Kind == RowKind.Preview || line.Kind == RowKind.GroupFooter) continue;
                var cell = row.Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
                if (cell != null) grid.CurrentCell = cell;
                return;
            }
        }

        internal void FocusFindPanel()
        {
            if (findPanel.Visible) findBox.Focus();
        }

        /// <summary>A column dragged or resized with the mouse changes the view's layout; Layout is raised when the drag ends.</summary>
        void OnUserColumnChange(DataGridViewColumn column, bool resized)
        {
            PlaceFilterBoxes();
            footer.Invalidate();
            var view = View;
            if (rebuilding || view == null || !userGesture) return;
            if (resized && column.Tag is GridColumn c) view.UserResized(c, column.Width);
            if (!resized)
                view.UserReordered(grid.Columns.Cast<DataGridViewColumn>().Where(x => x.Tag is GridColumn)
                    .OrderBy(x => x.DisplayIndex).Select(x => (GridColumn)x.Tag).ToList());
            layoutChanged = true;
        }

        void EndUserGesture()
        {
            userGesture = false;
            if (!layoutChanged) return;
            layoutChanged = false;
            View?.RaiseLayout();
        }

        /// <summary>Left edge and width on screen of each shown column, in display order.</summary>
        IEnumerable<(DataGridViewColumn Column, int Left, int Width)> ColumnSpans()
        {
            int x = 0;
            foreach (var c in grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex))
            {
                yield return (c, c.Frozen ? x : x - grid.HorizontalScrollingOffset, c.Width);
                x += c.Width;
            }
        }

        void PlaceFilterBoxes()
        {
            if (!filterStrip.Visible) return;
            foreach (var span in ColumnSpans())
            {
                if (!(span.Column.Tag is GridColumn c) || !filterBoxes.TryGetValue(c, out var box)) continue;
                box.SetBounds(span.Left, 0, Math.Max(10, span.Width - 1), filterStrip.Height);
                box.Visible = span.Left + span.Width > (checkColumn ? grid.Columns[0].Width : 0) && span.Left < filterStrip.Width;
            }
        }

        void PaintFooter(object sender, PaintEventArgs e)
        {
            var view = View;
            if (view == null) return;
            foreach (var span in ColumnSpans())
            {
                if (!(span.Column.Tag is GridColumn c)) continue;
                var cell = new Rectangle(span.Left, 1, span.Width - 1, footer.Height - 3);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, cell);
                TextRenderer.DrawText(e.Graphics, view.FooterText(c), Font, Rectangle.Inflate(cell, -3, 0), ForeColor,
                    TextFormatFlags.Right | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
        }
    }
}
