// Stand-in for the DevExpress WinForms controls (replacement written for this project; not DevExpress code).
// The grid view: filters (find panel, auto-filter row), sorts and groups the rows of the data source,
// computes summaries, selects rows, and saves and restores its layout in its own XML (format below).
//
// Layout XML of this stand-in:
//   <GridViewLayout>
//     <Column Name="..." FieldName="..." Caption="..." Visible="true" VisibleIndex="0" Width="75"
//             GroupIndex="-1" SortIndex="-1" SortOrder="None|Ascending|Descending" />
//   </GridViewLayout>
// Columns are matched by Name, else by FieldName; columns of the file that the view lacks are ignored.
// Group columns (GroupIndex 0, 1, ...) come first in the sort, then the other sorted columns by SortIndex.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        internal int initCount;

        public GridControl GridControl { get; set; }
        public string Name { get; set; }

        internal abstract void OnChanged();

        void ISupportInitialize.BeginInit() => initCount++;

        void ISupportInitialize.EndInit()
        {
            if (initCount > 0) initCount--;
            OnChanged();
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    internal enum RowKind { Data, Group, GroupFooter, Preview }

    /// <summary>A group of consecutive sorted rows with one value in its group column.</summary>
    internal sealed class GroupRow
    {
        public int Handle, Level, Start, End;
        public GridColumn Column;
        public object Value;
        public string Key;
        public readonly List<GroupRow> Children = new List<GroupRow>();
    }

    /// <summary>One line of the grid as drawn: a data row, a group row, a group footer or a preview line.</summary>
    internal sealed class DisplayRow
    {
        public RowKind Kind;
        public int Handle;
        public GroupRow Group;
        public string Text;
    }

    /// <summary>
    /// A table view over GridControl.DataSource (a DataTable, a DataView or a list). Data row handles are
    /// 0..DataRowCount-1 in the shown (filtered, sorted) order; group rows have handles -1, -2, ...
    /// </summary>
    public class GridView : BaseView
    {
        readonly List<GridColumn> visibleColumns = new List<GridColumn>();
        readonly Dictionary<string, PropertyDescriptor> fields = new Dictionary<string, PropertyDescriptor>(StringComparer.OrdinalIgnoreCase);
        readonly HashSet<string> expanded = new HashSet<string>();
        readonly HashSet<object> selection = new HashSet<object>();
        readonly Dictionary<GridColumn, string> autoFilter = new Dictionary<GridColumn, string>();
        readonly List<GroupRow> groups = new List<GroupRow>(), topGroups = new List<GroupRow>();
        List<int> rows = new List<int>();
        IList source;
        int groupCount;
        bool dataDirty = true, findPanelVisible;
        string findText = "";

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo.Changed = OnDataChanged;
            GroupSummary.Changed = OnChanged;
            OptionsView.Changed = OnDataChanged;
            OptionsSelection.Changed = OnChanged;
        }

        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
        public GridGroupSummaryItemCollection GroupSummary { get; } = new GridGroupSummaryItemCollection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public Rectangle CustomizationFormBounds { get; set; }
        public string PreviewFieldName { get; set; } = "";

        /// <summary>How many rows BestFitColumns measures; -1 measures them all.</summary>
        public int BestFitMaxRowCount { get; set; } = -1;

        /// <summary>The view is grouped by the first GroupCount columns of SortInfo.</summary>
        public int GroupCount
        {
            get => Math.Min(groupCount, SortInfo.Count);
            set { groupCount = Math.Max(0, value); OnDataChanged(); }
        }

        public bool IsFindPanelVisible => findPanelVisible;

        public int DataRowCount { get { EnsureData(); return rows.Count; } }

        public int FocusedRowHandle
        {
            get => GridControl?.FocusedHandle() ?? GridControl.InvalidRowHandle;
            set => GridControl?.FocusHandle(value);
        }

        public int SelectedRowsCount => GetSelectedRows().Length;

        public event RowStyleEventHandler RowStyle;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomSummaryEventHandler CustomSummaryCalculate;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;

        /// <summary>Raised after the user moves or resizes a column.</summary>
        public event EventHandler Layout;

        // ---- columns, grouping, refresh ----

        internal void Attach(GridColumn column)
        {
            column.view = this;
            if (column.visible) SetVisibleIndex(column, column.pendingVisibleIndex < 0 ? int.MaxValue : column.pendingVisibleIndex);
            else OnDataChanged();
        }

        internal void Detach(GridColumn column)
        {
            column.visible = visibleColumns.Remove(column);
            if (GroupIndexOf(column) >= 0) groupCount--;
            SortInfo.RemoveColumn(column);
            autoFilter.Remove(column);
            column.view = null;
            OnDataChanged();
        }

        internal int VisibleIndexOf(GridColumn column) => visibleColumns.IndexOf(column);

        internal void SetVisibleIndex(GridColumn column, int index)
        {
            visibleColumns.Remove(column);
            if (index >= 0) visibleColumns.Insert(Math.Min(index, visibleColumns.Count), column);
            OnDataChanged();
        }

        internal int GroupIndexOf(GridColumn column)
        {
            int i = SortInfo.IndexOf(column);
            return i >= 0 && i < GroupCount ? i : -1;
        }

        internal void SetGroupIndex(GridColumn column, int index)
        {
            int count = GroupCount;
            if (GroupIndexOf(column) >= 0) count--;
            SortInfo.RemoveColumn(column);
            if (index >= 0)
            {
                var order = column.SortOrder == ColumnSortOrder.None ? ColumnSortOrder.Ascending : column.SortOrder;
                SortInfo.Put(Math.Min(index, count), new GridColumnSortInfo(column, order));
                count++;
            }
            groupCount = count;
            OnDataChanged();
        }

        /// <summary>The columns drawn as cells: the visible ones that do not group the view.</summary>
        internal List<GridColumn> DisplayedColumns() => visibleColumns.Where(c => GroupIndexOf(c) < 0).ToList();

        internal bool CheckBoxSelect => OptionsSelection.MultiSelect && OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect;

        internal void OnDataChanged()
        {
            dataDirty = true;
            OnChanged();
        }

        internal override void OnChanged()
        {
            if (initCount == 0) GridControl?.RefreshView();
        }

        internal void RaiseLayout() => Layout?.Invoke(this, EventArgs.Empty);

        // ---- data ----

        internal void BindSource()
        {
            if (source is IBindingList old) old.ListChanged -= OnListChanged;
            object ds = GridControl?.DataSource;
            object list = ds is IListSource ls ? ls.GetList() : ds;
            source = list as IList;
            fields.Clear();
            PropertyDescriptorCollection props = null;
            if (list is ITypedList typed) props = typed.GetItemProperties(null);
            else if (source != null)
            {
                var indexer = source.GetType().GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == 1 && p.PropertyType != typeof(object));
                props = indexer != null ? TypeDescriptor.GetProperties(indexer.PropertyType) : source.Count > 0 ? TypeDescriptor.GetProperties(source[0]) : null;
            }
            if (props != null) foreach (PropertyDescriptor p in props) fields[p.Name] = p;
            if (source is IBindingList bl) bl.ListChanged += OnListChanged;
            expanded.Clear();
            selection.Clear();
            OnDataChanged();
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            dataDirty = true;
            GridControl?.ScheduleRefresh();
        }

        internal Type FieldType(GridColumn column) => fields.TryGetValue(column.FieldName, out var p) ? p.PropertyType : typeof(object);

        object Value(int sourceIndex, GridColumn column)
        {
            object item = source[sourceIndex];
            if (fields.TryGetValue(column.FieldName, out var p)) return p.GetValue(item);
            var e = new CustomColumnDataEventArgs { Column = column, ListSourceRowIndex = sourceIndex, Row = item, IsGetData = true };
            CustomUnboundColumnData?.Invoke(this, e);
            return e.Value;
        }

        object FieldValue(int sourceIndex, string fieldName)
        {
            var column = Columns[fieldName];
            if (column != null) return Value(sourceIndex, column);
            return fields.TryGetValue(fieldName ?? "", out var p) ? p.GetValue(source[sourceIndex]) : null;
        }

        /// <summary>The text shown for a cell: its value through the column's DisplayFormat and CustomColumnDisplayText.</summary>
        string CellText(int sourceIndex, GridColumn column, bool forGroup = false)
        {
            object value = Value(sourceIndex, column);
            var format = forGroup && column.GroupFormat.IsSet ? column.GroupFormat : column.DisplayFormat;
            string text = format.Format(value);
            if (CustomColumnDisplayText == null) return text;
            var e = new CustomColumnDisplayTextEventArgs { Column = column, Value = value, DisplayText = text, ListSourceRowIndex = sourceIndex, IsForGroupRow = forGroup };
            CustomColumnDisplayText(this, e);
            return e.DisplayText ?? "";
        }

        static int CompareValues(object a, object b)
        {
            bool na = a == null || a == DBNull.Value, nb = b == null || b == DBNull.Value;
            if (na || nb) return na == nb ? 0 : na ? -1 : 1;
            if (a is string sa && b is string sb) return string.Compare(sa, sb, StringComparison.CurrentCulture);
            if (a.GetType() == b.GetType() && a is IComparable ca) return ca.CompareTo(b);
            return string.Compare(Convert.ToString(a, CultureInfo.CurrentCulture), Convert.ToString(b, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
        }

        /// <summary>Filters, sorts and groups the rows again when the data or the settings have changed.</summary>
        void EnsureData()
        {
            if (!dataDirty) return;
            dataDirty = false;
            rows = new List<int>();
            groups.Clear();
            topGroups.Clear();
            if (source == null) return;
            var words = findText.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var filters = autoFilter.Where(f => f.Value.Length > 0).ToList();
            var searched = visibleColumns.ToList();
            for (int i = 0; i < source.Count; i++)
            {
                if (filters.Any(f => CellText(i, f.Key).IndexOf(f.Value, StringComparison.CurrentCultureIgnoreCase) < 0)) continue;
                if (words.Any(w => !searched.Any(c => CellText(i, c).IndexOf(w, StringComparison.CurrentCultureIgnoreCase) >= 0))) continue;
                rows.Add(i);
            }
            int groupsWanted = GroupCount;
            var sorts = SortInfo.Select((s, k) => new { s.Column, Order = k < groupsWanted && s.Column.SortOrder == ColumnSortOrder.None ? ColumnSortOrder.Ascending : s.Column.SortOrder })
                .Where(s => s.Order != ColumnSortOrder.None).ToList();
            if (sorts.Count > 0)
            {
                var keys = rows.ToDictionary(r => r, r => sorts.Select(s => Value(r, s.Column)).ToArray());
                rows.Sort((a, b) =>
                {
                    for (int k = 0; k < sorts.Count; k++)
                    {
                        int c = CompareValues(keys[a][k], keys[b][k]);
                        if (c != 0) return sorts[k].Order == ColumnSortOrder.Descending ? -c : c;
                    }
                    return a.CompareTo(b);
                });
            }
            if (groupsWanted > 0) BuildGroups(null, 0, 0, rows.Count, "");
        }

        void BuildGroups(GroupRow parent, int level, int start, int end, string parentKey)
        {
            var column = SortInfo[level].Column;
            for (int i = start; i < end;)
            {
                object value = Value(rows[i], column);
                int j = i + 1;
                while (j < end && CompareValues(Value(rows[j], column), value) == 0) j++;
                var g = new GroupRow { Level = level, Column = column, Value = value, Start = i, End = j, Key = parentKey + "\u001f" + Convert.ToString(value, CultureInfo.InvariantCulture) };
                groups.Add(g);
                g.Handle = -groups.Count;
                (parent?.Children ?? topGroups).Add(g);
                if (level + 1 < GroupCount) BuildGroups(g, level + 1, i, j, g.Key);
                i = j;
            }
        }

        bool IsDataHandle(int rowHandle) => rowHandle >= 0 && rowHandle < rows.Count;

        object SelectionKey(int rowHandle)
        {
            object item = source[rows[rowHandle]];
            return item is DataRowView view ? view.Row : item;
        }

        // ---- rows and cells ----

        public object GetRow(int rowHandle)
        {
            EnsureData();
            return IsDataHandle(rowHandle) ? source[rows[rowHandle]] : null;
        }

        public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row;

        public DataRow GetFocusedDataRow() => GetDataRow(FocusedRowHandle);

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            EnsureData();
            return column != null && IsDataHandle(rowHandle) ? Value(rows[rowHandle], column) : null;
        }

        // ---- selection ----

        /// <summary>The handles of the selected data rows that pass the current filter, in shown order.</summary>
        public int[] GetSelectedRows()
        {
            EnsureData();
            var result = new List<int>();
            for (int h = 0; h < rows.Count; h++) if (selection.Contains(SelectionKey(h))) result.Add(h);
            return result.ToArray();
        }

        public void SelectRow(int rowHandle)
        {
            EnsureData();
            if (IsDataHandle(rowHandle) && selection.Add(SelectionKey(rowHandle))) GridControl?.RefreshSelection();
        }

        public void SelectAll()
        {
            EnsureData();
            for (int h = 0; h < rows.Count; h++) selection.Add(SelectionKey(h));
            GridControl?.RefreshSelection();
        }

        public void ClearSelection()
        {
            selection.Clear();
            GridControl?.RefreshSelection();
        }

        internal bool IsSelected(int rowHandle) => IsDataHandle(rowHandle) && selection.Contains(SelectionKey(rowHandle));

        internal bool IsGroupSelected(GroupRow g) => g.End > g.Start && Enumerable.Range(g.Start, g.End - g.Start).All(IsSelected);

        /// <summary>Ticks or clears a row's check box; a group row's box applies to all its rows.</summary>
        internal void ToggleSelected(DisplayRow row)
        {
            if (row.Kind == RowKind.Group)
            {
                bool select = !IsGroupSelected(row.Group);
                for (int h = row.Group.Start; h < row.Group.End; h++)
                    if (select) selection.Add(SelectionKey(h)); else selection.Remove(SelectionKey(h));
            }
            else if (row.Kind == RowKind.Data && !selection.Remove(SelectionKey(row.Handle))) selection.Add(SelectionKey(row.Handle));
            GridControl?.RefreshSelection();
        }

        internal void SetSelectedHandles(IEnumerable<int> handles)
        {
            selection.Clear();
            foreach (int h in handles) if (IsDataHandle(h)) selection.Add(SelectionKey(h));
        }

        // ---- groups, find panel, auto filter ----

        public void ExpandAllGroups()
        {
            EnsureData();
            foreach (var g in groups) expanded.Add(g.Key);
            OnChanged();
        }

        public void CollapseAllGroups()
        {
            expanded.Clear();
            OnChanged();
        }

        internal bool IsExpanded(GroupRow g) => expanded.Contains(g.Key);

        internal void ToggleExpanded(GroupRow g)
        {
            if (!expanded.Remove(g.Key)) expanded.Add(g.Key);
            OnChanged();
        }

        public void ShowFindPanel()
        {
            findPanelVisible = true;
            OnChanged();
            GridControl?.FocusFindPanel();
        }

        /// <summary>Hides the find panel and drops its search.</summary>
        public void HideFindPanel()
        {
            findPanelVisible = false;
            findText = "";
            OnDataChanged();
        }

        internal string FindText => findText;

        internal void SetFindText(string text)
        {
            text = text ?? "";
            if (text == findText) return;
            findText = text;
            OnDataChanged();
        }

        internal string AutoFilterText(GridColumn column) => autoFilter.TryGetValue(column, out var t) ? t : "";

        internal void SetAutoFilter(GridColumn column, string text)
        {
            if (AutoFilterText(column) == (text ?? "")) return;
            autoFilter[column] = text ?? "";
            OnDataChanged();
        }

        // ---- what the grid control draws ----

        internal List<DisplayRow> BuildDisplayRows(bool expandAll)
        {
            EnsureData();
            var list = new List<DisplayRow>();
            if (topGroups.Count == 0) for (int h = 0; h < rows.Count; h++) AddDataRow(list, h);
            else foreach (var g in topGroups) AddGroup(list, g, expandAll);
            return list;
        }

        void AddDataRow(List<DisplayRow> list, int h)
        {
            list.Add(new DisplayRow { Kind = RowKind.Data, Handle = h });
            var preview = OptionsView.ShowPreview ? Columns[PreviewFieldName] : null;
            if (preview != null) list.Add(new DisplayRow { Kind = RowKind.Preview, Handle = h, Text = CellText(rows[h], preview) });
        }

        void AddGroup(List<DisplayRow> list, GroupRow g, bool expandAll)
        {
            list.Add(new DisplayRow { Kind = RowKind.Group, Handle = g.Handle, Group = g, Text = GroupText(g) });
            bool open = expandAll || IsExpanded(g);
            if (open)
            {
                if (g.Children.Count > 0) foreach (var child in g.Children) AddGroup(list, child, expandAll);
                else for (int h = g.Start; h < g.End; h++) AddDataRow(list, h);
            }
            var mode = OptionsView.GroupFooterShowMode;
            if (FooterGroupSummaries().Any() && (mode == GroupFooterShowMode.VisibleAlways || mode == GroupFooterShowMode.VisibleIfExpanded && open))
                list.Add(new DisplayRow { Kind = RowKind.GroupFooter, Handle = g.Handle, Group = g });
        }

        IEnumerable<GridGroupSummaryItem> FooterGroupSummaries() =>
            OptionsView.GroupFooterShowMode == GroupFooterShowMode.Hidden ? Enumerable.Empty<GridGroupSummaryItem>()
                : GroupSummary.Where(i => i.ShowInGroupColumnFooter != null);

        internal string DataCellText(int rowHandle, GridColumn column) => IsDataHandle(rowHandle) ? CellText(rows[rowHandle], column) : "";

        /// <summary>"Caption: value (summaries)" for a group row.</summary>
        string GroupText(GroupRow g)
        {
            string text = g.Column.GetCaption() + ": " + CellText(rows[g.Start], g.Column, true);
            var inRow = GroupSummary.Where(i => i.ShowInGroupColumnFooter == null || OptionsView.GroupFooterShowMode == GroupFooterShowMode.Hidden)
                .Select(i => SummaryText(i, i.ShowInGroupColumnFooter, g.Start, g.End, g.Handle)).ToList();
            return inRow.Count > 0 ? text + " (" + string.Join(", ", inRow) + ")" : text;
        }

        internal string GroupFooterText(GroupRow g, GridColumn column) =>
            string.Join(" ", FooterGroupSummaries().Where(i => i.ShowInGroupColumnFooter == column).Select(i => SummaryText(i, column, g.Start, g.End, g.Handle)));

        /// <summary>The view footer text under a column: its summaries over all rows that pass the filter.</summary>
        internal string FooterText(GridColumn column)
        {
            EnsureData();
            return string.Join(" ", column.Summary.Where(i => i.SummaryType != SummaryItemType.None)
                .Select(i => SummaryText(i, column, 0, rows.Count, GridControl.InvalidRowHandle)));
        }

        string SummaryText(GridSummaryItem item, GridColumn column, int start, int end, int groupHandle) =>
            FormatInfo.Composite(item.DisplayFormat, Summarize(item, column, start, end, groupHandle));

        /// <summary>Computes a summary over the data rows with handles start..end-1.</summary>
        object Summarize(GridSummaryItem item, GridColumn column, int start, int end, int groupHandle)
        {
            string field = string.IsNullOrEmpty(item.FieldName) ? column?.FieldName : item.FieldName;
            if (item.SummaryType == SummaryItemType.Count) return end - start;
            if (item.SummaryType == SummaryItemType.Custom)
            {
                var e = new CustomSummaryEventArgs { Item = item, IsGroupSummary = groupHandle != GridControl.InvalidRowHandle, GroupRowHandle = groupHandle, SummaryProcess = CustomSummaryProcess.Start };
                CustomSummaryCalculate?.Invoke(this, e);
                e.SummaryProcess = CustomSummaryProcess.Calculate;
                for (int h = start; h < end; h++)
                {
                    e.RowHandle = h;
                    e.FieldValue = FieldValue(rows[h], field);
                    CustomSummaryCalculate?.Invoke(this, e);
                }
                e.SummaryProcess = CustomSummaryProcess.Finalize;
                CustomSummaryCalculate?.Invoke(this, e);
                return e.TotalValue;
            }
            var values = Enumerable.Range(start, end - start).Select(h => FieldValue(rows[h], field)).Where(v => v != null && v != DBNull.Value).ToList();
            switch (item.SummaryType)
            {
                case SummaryItemType.Sum:
                case SummaryItemType.Average:
                    decimal sum = 0m;
                    int n = 0;
                    foreach (var v in values)
                    {
                        try { sum += Convert.ToDecimal(v, CultureInfo.CurrentCulture); n++; }
                        catch (FormatException) { } catch (InvalidCastException) { } catch (OverflowException) { }
                    }
                    if (item.SummaryType == SummaryItemType.Sum) return sum;
                    return n > 0 ? sum / n : (object)null;
                case SummaryItemType.Min:
                    return values.Count > 0 ? values.Aggregate((a, b) => CompareValues(a, b) <= 0 ? a : b) : null;
                case SummaryItemType.Max:
                    return values.Count > 0 ? values.Aggregate((a, b) => CompareValues(a, b) >= 0 ? a : b) : null;
                default:
                    return null;
            }
        }

        internal AppearanceObject RowAppearance(int rowHandle)
        {
            var appearance = new AppearanceObject();
            RowStyle?.Invoke(this, new RowStyleEventArgs(rowHandle, appearance));
            return appearance;
        }

        // ---- column widths ----

        public void BestFitColumns() => BestFitColumns(false);

        /// <summary>Sets each visible column's width to fit its caption, footer and cell texts.</summary>
        public void BestFitColumns(bool fast)
        {
            // The fast argument is ignored in this stub: every visible column is measured the same
            // way, from its caption, its footer text and up to BestFitMaxRowCount cell texts. In
            // DevExpress, passing true asks for a quicker, less exact fit.
            EnsureData();
            var font = GridControl?.Font ?? Control.DefaultFont;
            int count = BestFitMaxRowCount < 0 ? rows.Count : Math.Min(rows.Count, BestFitMaxRowCount);
            initCount++;
            try
            {
                foreach (var column in visibleColumns)
                {
                    int width = TextRenderer.MeasureText(column.GetCaption(), font).Width + 16;
                    width = Math.Max(width, TextRenderer.MeasureText(FooterText(column), font).Width + 10);
                    for (int h = 0; h < count; h++) width = Math.Max(width, TextRenderer.MeasureText(CellText(rows[h], column), font).Width + 10);
                    column.Width = width;
                }
            }
            finally { initCount--; }
            OnChanged();
        }

        internal void UserResized(GridColumn column, int width)
        {
            initCount++;
            try { column.Width = width; } finally { initCount--; }
        }

        internal void UserReordered(List<GridColumn> displayedOrder)
        {
            var grouped = visibleColumns.Where(c => !displayedOrder.Contains(c)).ToList();
            visibleColumns.Clear();
            visibleColumns.AddRange(displayedOrder.Concat(grouped));
        }

        // ---- layout ----

        public void SaveLayoutToXml(string xmlFile) => SaveLayoutToXml(xmlFile, OptionsLayoutBase.FullLayout);

        public void SaveLayoutToXml(string xmlFile, OptionsLayoutBase options)
        {
            var root = new XElement("GridViewLayout",
                Columns.Select(c => new XElement("Column",
                    new XAttribute("Name", c.Name ?? ""),
                    new XAttribute("FieldName", c.FieldName),
                    new XAttribute("Caption", c.Caption),
                    new XAttribute("Visible", c.Visible),
                    new XAttribute("VisibleIndex", c.VisibleIndex),
                    new XAttribute("Width", c.Width),
                    new XAttribute("GroupIndex", c.GroupIndex),
                    new XAttribute("SortIndex", SortInfo.IndexOf(c)),
                    new XAttribute("SortOrder", c.SortOrder))));
            new XDocument(root).Save(xmlFile);
        }

        public void RestoreLayoutFromXml(string xmlFile) => RestoreLayoutFromXml(xmlFile, OptionsLayoutBase.FullLayout);

        /// <summary>
        /// As in saving, the options argument is ignored: all the attributes the stream carries for
        /// a matched column are applied, whatever options are passed.
        /// </summary>
        public void RestoreLayoutFromXml(string xmlFile, OptionsLayoutBase options)
        {
            using (var stream = File.OpenRead(xmlFile)) RestoreLayoutFromStream(stream);
        }

        public void RestoreLayoutFromStream(Stream stream)
        {
            var root = XDocument.Load(stream).Root;
            if (root == null || root.Name != "GridViewLayout") throw new InvalidDataException("Not a grid layout: the root element must be GridViewLayout.");
            var found = new List<(GridColumn Column, XElement Element)>();
            foreach (var e in root.Elements("Column"))
            {
                string name = (string)e.Attribute("Name") ?? "", field = (string)e.Attribute("FieldName") ?? "";
                var column = (name.Length > 0 ? Columns.FirstOrDefault(c => c.Name == name) : null) ?? Columns[field];
                if (column != null && !found.Any(f => f.Column == column)) found.Add((column, e));
            }
            int Int(XElement e, string attribute, int fallback) => int.TryParse((string)e.Attribute(attribute), out var v) ? v : fallback;
            initCount++;
            try
            {
                foreach (var (column, e) in found)
                {
                    if (e.Attribute("Caption") != null) column.Caption = (string)e.Attribute("Caption");
                    column.Width = Int(e, "Width", column.Width);
                    column.SortOrder = Enum.TryParse((string)e.Attribute("SortOrder"), out ColumnSortOrder order) ? order : ColumnSortOrder.None;
                }
                var shown = found.Where(f => bool.TryParse((string)f.Element.Attribute("Visible"), out var v) && v).OrderBy(f => Int(f.Element, "VisibleIndex", int.MaxValue)).Select(f => f.Column).ToList();
                var kept = visibleColumns.Where(c => !found.Any(f => f.Column == c)).ToList();
                visibleColumns.Clear();
                visibleColumns.AddRange(shown.Concat(kept));
                var grouped = found.Where(f => Int(f.Element, "GroupIndex", -1) >= 0).OrderBy(f => Int(f.Element, "GroupIndex", 0)).Select(f => f.Column).ToList();
                var sorted = found.Where(f => Int(f.Element, "GroupIndex", -1) < 0 && Int(f.Element, "SortIndex", -1) >= 0)
                    .OrderBy(f => Int(f.Element, "SortIndex", 0)).Select(f => f.Column).ToList();
                var others = SortInfo.Where(s => !found.Any(f => f.Column == s.Column)).ToList();
                SortInfo.Clear();
                foreach (var c in grouped.Concat(sorted))
                    SortInfo.Add(new GridColumnSortInfo(c, c.SortOrder == ColumnSortOrder.None && grouped.Contains(c) ? ColumnSortOrder.Ascending : c.SortOrder));
                foreach (var s in others) SortInfo.Add(s);
                groupCount = grouped.Count;
            }
            finally { initCount--; }
            OnDataChanged();
        }

        // ---- printing and export ----

        /// <summary>
        /// Shows the printed pages of the rows (grouped as in the view, every group expanded, with footers) in a
        /// preview window; its Imprimir button sends them to a printer through the print dialog.
        /// </summary>
        public void ShowPrintPreview()
        {
            // In this stub the preview is a plain Form of page bitmaps drawn by RenderPages, with
            // captions and buttons fixed in Spanish. DevExpress instead hands the view to its
            // printing library, whose preview window has its own toolbar and export options.
            var pages = RenderPages();
            using (var preview = new Form { Text = "Vista preliminar", ClientSize = new Size(940, 680), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false })
            {
                var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.DimGray };
                foreach (var page in pages) panel.Controls.Add(new PictureBox { Image = page, SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(10) });
                var bar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
                bar.Items.Add("Imprimir...", null, (s, e) => Print(preview));
                bar.Items.Add("Cerrar", null, (s, e) => preview.Close());
                bar.Items.Add(new ToolStripLabel(pages.Count + " página(s)"));
                preview.Controls.Add(panel);
                preview.Controls.Add(bar);
                preview.ShowDialog(GridControl?.FindForm());
            }
            foreach (var page in pages) page.Dispose();
        }

        void Print(IWin32Window owner)
        {
            using (var document = CreatePrintDocument())
            using (var dialog = new PrintDialog { Document = document, UseEXDialog = true })
            {
                try
                {
                    document.DefaultPageSettings.Landscape = true;
                    if (dialog.ShowDialog(owner) == DialogResult.OK) document.Print();
                }
                catch (InvalidPrinterException ex) { MessageBox.Show(owner, ex.Message, "Imprimir", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
            }
        }

        /// <summary>The pages as images of a landscape letter page at 100 dots per inch.</summary>
        internal List<Bitmap> RenderPages()
        {
            var lines = BuildDisplayRows(true);
            var pages = new List<Bitmap>();
            // The page size is fixed here at a landscape letter sheet of 1100 by 850 pixels with
            // 50-pixel margins, whatever printer or page settings exist. Only the PrintDocument
            // path through Print uses the printer's own page bounds.
            var page = new Rectangle(0, 0, 1100, 850);
            int next = 0;
            while (true)
            {
                var image = new Bitmap(page.Width, page.Height);
                pages.Add(image);
                using (var g = Graphics.FromImage(image))
                {
                    g.Clear(Color.White);
                    var e = new PrintPageEventArgs(g, Rectangle.Inflate(page, -50, -50), page, null);
                    next = PrintPage(e, lines, next);
                    if (!e.HasMorePages) return pages;
                }
            }
        }

        internal PrintDocument CreatePrintDocument()
        {
            var document = new PrintDocument { DocumentName = string.IsNullOrEmpty(Name) ? "Grid" : Name };
            List<DisplayRow> lines = null;
            int next = 0;
            document.BeginPrint += (s, e) => { lines = BuildDisplayRows(true); next = 0; };
            document.PrintPage += (s, e) => next = PrintPage(e, lines, next);
            return document;
        }

        int PrintPage(PrintPageEventArgs e, List<DisplayRow> lines, int next)
        {
            var columns = DisplayedColumns();
            var area = e.MarginBounds;
            using (var font = new Font(FontFamily.GenericSansSerif, 7f))
            using (var bold = new Font(font, FontStyle.Bold))
            {
                float lineHeight = font.GetHeight(e.Graphics) + 4;
                // Columns wider in total than the page are shrunk by one common factor, never
                // widened. For example, columns summing to 2000 pixels on a 1000-pixel margin area
                // get a scale of 0.5.
                float scale = Math.Min(1f, area.Width / (float)Math.Max(1, columns.Sum(c => c.Width)));
                float y = area.Top;
                var format = new StringFormat { Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center };

                void Cells(Func<GridColumn, string> text, Font f, Brush back)
                {
                    float x = area.Left;
                    foreach (var c in columns)
                    {
                        var cell = new RectangleF(x, y, c.Width * scale, lineHeight);
                        if (back != null) e.Graphics.FillRectangle(back, cell);
                        e.Graphics.DrawRectangle(Pens.Silver, cell.X, cell.Y, cell.Width, cell.Height);
                        e.Graphics.DrawString(text(c), f, Brushes.Black, RectangleF.Inflate(cell, -2, 0), format);
                        x += cell.Width;
                    }
                    y += lineHeight;
                }

                Cells(c => c.GetCaption(), bold, Brushes.Gainsboro);
                while (next < lines.Count && y + lineHeight <= area.Bottom)
                {
                    var line = lines[next++];
                    if (line.Kind == RowKind.Data) Cells(c => DataCellText(line.Handle, c), font, null);
                    else if (line.Kind == RowKind.GroupFooter) Cells(c => GroupFooterText(line.Group, c), font, Brushes.WhiteSmoke);
                    else
                    {
                        float indent = line.Kind == RowKind.Group ? line.Group.Level * 12 : 12;
                        var cell = new RectangleF(area.Left + indent, y, columns.Sum(c => c.Width) * scale - indent, lineHeight);
                        if (line.Kind == RowKind.Group) e.Graphics.FillRectangle(Brushes.Gainsboro, cell);
                        e.Graphics.DrawString(line.Text, line.Kind == RowKind.Group ? bold : font, Brushes.Black, cell, format);
                        y += lineHeight;
                    }
                }
                if (next == lines.Count && y + lineHeight <= area.Bottom)
                {
                    if (OptionsView.ShowFooter) Cells(FooterText, bold, Brushes.Gainsboro);
                    next++;
                }
            }
            // Once every line is drawn, next is bumped one past lines.Count only if the footer row
            // also fit. If it did not fit, another page is requested just to draw the footer.
            e.HasMorePages = next <= lines.Count;
            return next;
        }

        /// <summary>The visible columns in order and the rows as filtered and sorted, for export.</summary>
        internal List<GridColumn> ExportColumns() => visibleColumns.ToList();
    }
}
