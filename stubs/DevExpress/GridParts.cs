// Stand-in for the DevExpress WinForms controls (replacement written for this project; not DevExpress code).
// Grid columns, summaries, sort information, view options and the grid's event arguments.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.Data
{
    /// <summary>
    /// Holds the data classes that the grid views work with: summary items and their collections,
    /// columns, sort information, view options and event arguments. The column collection attaches
    /// each column to its view when it is inserted and detaches it when it is removed. Many setters
    /// call the owning view's OnChanged or OnDataChanged, or a Changed callback, so that an edit
    /// leads to the grid being redrawn.
    /// </summary>
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

    public enum ColumnSortOrder { None, Ascending, Descending }

    public enum CustomSummaryProcess { Start, Calculate, Finalize }

    /// <summary>Raised for a Custom summary: once with Start, once per row with Calculate, once with Finalize.</summary>
    public class CustomSummaryEventArgs : EventArgs
    {
        public object Item { get; internal set; }
        public CustomSummaryProcess SummaryProcess { get; internal set; }
        public object FieldValue { get; internal set; }
        public int RowHandle { get; internal set; }
        public int GroupRowHandle { get; internal set; }
        public bool IsGroupSummary { get; internal set; }
        public object TotalValue { get; set; }
    }

    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
}

namespace DevExpress.XtraGrid
{
    public class GridSummaryItem
    {
        public GridSummaryItem() { }

        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            SummaryType = summaryType;
            FieldName = fieldName;
            DisplayFormat = displayFormat;
        }

        public SummaryItemType SummaryType { get; set; } = SummaryItemType.None;
        public string FieldName { get; set; } = "";
        public string DisplayFormat { get; set; } = "";
    }

    /// <summary>A total shown in the view footer under its column.</summary>
    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem() { }
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat) : base(summaryType, fieldName, displayFormat) { }
    }

    /// <summary>A total per group: in the group row, or in the group footer under ShowInGroupColumnFooter.</summary>
    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem() { }

        public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat)
            : base(summaryType, fieldName, displayFormat)
        {
            ShowInGroupColumnFooter = showInGroupColumnFooter;
        }

        public GridColumn ShowInGroupColumnFooter { get; set; }
    }

    public class GridGroupSummaryItemCollection : Collection<GridGroupSummaryItem>
    {
        internal Action Changed;
        public void AddRange(GridSummaryItem[] items) { foreach (var i in items) Add((GridGroupSummaryItem)i); }
        protected override void InsertItem(int index, GridGroupSummaryItem item) { base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
    }

    public class GridColumnSummaryItemCollection : Collection<GridColumnSummaryItem>
    {
        internal Action Changed;
        public void AddRange(GridSummaryItem[] items) { foreach (var i in items) Add((GridColumnSummaryItem)i); }

        public GridColumnSummaryItem Add()
        {
            var item = new GridColumnSummaryItem();
            Add(item);
            return item;
        }

        protected override void InsertItem(int index, GridColumnSummaryItem item) { base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
    }

    /// <summary>A relation shown as a detail level; kept as the designer sets it (detail views are not drawn).</summary>
    public class GridLevelNode
    {
        public string RelationName { get; set; }
    }

    public class GridLevelNodeCollection : Collection<GridLevelNode>
    {
        public void AddRange(GridLevelNode[] nodes) { foreach (var n in nodes) Add(n); }
    }

    public class GridLevelTree
    {
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }

    public class ViewRepositoryCollection : Collection<Views.Base.BaseView>
    {
        public void AddRange(Views.Base.BaseView[] views) { foreach (var v in views) Add(v); }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>A column of a grid view, bound to a field of the data source by FieldName.</summary>
    public class GridColumn : Component
    {
        internal GridView view;
        internal bool visible;
        internal int pendingVisibleIndex = -1;
        string caption = "", fieldName = "";
        int width = 75;
        ColumnSortOrder sortOrder;

        public GridColumn() { Summary.Changed = () => view?.OnChanged(); }

        public string Name { get; set; }
        public string Caption { get => caption; set { caption = value ?? ""; view?.OnChanged(); } }
        public string FieldName { get => fieldName; set { fieldName = value ?? ""; view?.OnDataChanged(); } }
        public int Width { get => width; set { width = Math.Max(1, value); view?.OnChanged(); } }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo GroupFormat { get; } = new FormatInfo();
        public GridColumnSummaryItemCollection Summary { get; } = new GridColumnSummaryItemCollection();

        /// <summary>The first footer summary of the column, created when there is none.</summary>
        public GridColumnSummaryItem SummaryItem => Summary.Count > 0 ? Summary[0] : Summary.Add();

        public bool Visible
        {
            get => view != null ? view.VisibleIndexOf(this) >= 0 : visible;
            set { if (view != null) view.SetVisibleIndex(this, value ? (Visible ? VisibleIndex : int.MaxValue) : -1); else visible = value; }
        }

        /// <summary>Position among the visible columns; setting it inserts the column there, -1 hides it.</summary>
        public int VisibleIndex
        {
            get => view != null ? view.VisibleIndexOf(this) : (visible ? pendingVisibleIndex : -1);
            set { if (view != null) view.SetVisibleIndex(this, value); else { pendingVisibleIndex = value; visible = value >= 0; } }
        }

        public int GroupIndex
        {
            get => view?.GroupIndexOf(this) ?? -1;
            set => view?.SetGroupIndex(this, value);
        }

        public ColumnSortOrder SortOrder { get => sortOrder; set { sortOrder = value; view?.OnDataChanged(); } }

        /// <summary>Groups the view by this column, after the columns already grouped.</summary>
        public void Group() => view?.SetGroupIndex(this, view.GroupCount);

        internal string GetCaption() => string.IsNullOrEmpty(caption) ? fieldName : caption;
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        readonly GridView view;
        internal GridColumnCollection(GridView view) { this.view = view; }

        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);

        public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }

        public GridColumn ColumnByFieldName(string fieldName)
        {
            foreach (var c in this) if (string.Equals(c.FieldName, fieldName, StringComparison.Ordinal)) return c;
            return null;
        }

        protected override void InsertItem(int index, GridColumn column)
        {
            base.InsertItem(index, column);
            view.Attach(column);
        }

        protected override void RemoveItem(int index)
        {
            var column = this[index];
            base.RemoveItem(index);
            view.Detach(column);
        }

        protected override void ClearItems()
        {
            while (Count > 0) RemoveAt(Count - 1);
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    /// <summary>The sort columns of a view; the first GroupCount of them are its group columns.</summary>
    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        internal Action Changed;

        public void AddRange(GridColumnSortInfo[] infos)
        {
            foreach (var i in infos) { RemoveColumn(i.Column); Items.Add(i); i.Column.SortOrder = i.SortOrder; }
            Changed?.Invoke();
        }

        protected override void InsertItem(int index, GridColumnSortInfo item) { RemoveColumn(item.Column); base.InsertItem(Math.Min(index, Count), item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }

        internal int IndexOf(GridColumn column)
        {
            for (int i = 0; i < Count; i++) if (this[i].Column == column) return i;
            return -1;
        }

        internal void RemoveColumn(GridColumn column)
        {
            int i = IndexOf(column);
            if (i >= 0) Items.RemoveAt(i);
        }

        internal void Put(int index, GridColumnSortInfo info)
        {
            RemoveColumn(info.Column);
            Items.Insert(Math.Max(0, Math.Min(index, Count)), info);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Lets a handler change the text shown for a cell or group value.</summary>
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public GridColumn Column { get; internal set; }
        public object Value { get; internal set; }
        public string DisplayText { get; set; }
        public int ListSourceRowIndex { get; internal set; }
        public bool IsForGroupRow { get; internal set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    /// <summary>Asks a handler for the value of a column whose field is not in the data source.</summary>
    public class CustomColumnDataEventArgs : EventArgs
    {
        public GridColumn Column { get; internal set; }
        public int ListSourceRowIndex { get; internal set; }
        public object Row { get; internal set; }
        public bool IsGetData { get; internal set; }
        public object Value { get; set; }
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }

    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

    public class GridOptionsView
    {
        internal Action Changed;
        bool showFooter, showPreview, showAutoFilterRow, columnAutoWidth = true;
        GroupFooterShowMode groupFooterShowMode = GroupFooterShowMode.VisibleIfExpanded;

        public bool ShowFooter { get => showFooter; set { showFooter = value; Changed?.Invoke(); } }
        public bool ShowPreview { get => showPreview; set { showPreview = value; Changed?.Invoke(); } }
        public bool ShowAutoFilterRow { get => showAutoFilterRow; set { showAutoFilterRow = value; Changed?.Invoke(); } }
        public bool ColumnAutoWidth { get => columnAutoWidth; set { columnAutoWidth = value; Changed?.Invoke(); } }
        public GroupFooterShowMode GroupFooterShowMode { get => groupFooterShowMode; set { groupFooterShowMode = value; Changed?.Invoke(); } }
    }

    /// <summary>The grid here only displays data: cells are never edited in place.</summary>
    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public class GridOptionsSelection
    {
        internal Action Changed;
        bool multiSelect;
        GridMultiSelectMode multiSelectMode;

        public bool MultiSelect { get => multiSelect; set { multiSelect = value; Changed?.Invoke(); } }
        public GridMultiSelectMode MultiSelectMode { get => multiSelectMode; set { multiSelectMode = value; Changed?.Invoke(); } }
    }

    /// <summary>Lets a handler color a row; RowHandle is negative for group rows.</summary>
    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance) { RowHandle = rowHandle; Appearance = appearance; }
        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
}
