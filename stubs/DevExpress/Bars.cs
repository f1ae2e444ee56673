// Stand-in for the DevExpress WinForms controls (replacement written for this project; not DevExpress code).
// Bar items, the ribbon (pages of groups of buttons, drawn with a TabControl and ToolStrips), the ribbon
// status bar and the ribbon form.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

    public enum BarItemLinkAlignment { Default, Left, Right }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItemImageOptions
    {
        internal Action Changed;
        Image image, largeImage;
        int imageIndex = -1, largeImageIndex = -1;

        public Image Image { get => image; set { image = value; Changed?.Invoke(); } }
        public Image LargeImage { get => largeImage; set { largeImage = value; Changed?.Invoke(); } }
        public int ImageIndex { get => imageIndex; set { imageIndex = value; Changed?.Invoke(); } }
        public int LargeImageIndex { get => largeImageIndex; set { largeImageIndex = value; Changed?.Invoke(); } }
        /// <summary>
        /// Stored only; glyphs are never recoloured here, whereas DevExpress tints a glyph to match
        /// the skin when this is true.
        /// </summary>
        public DefaultBoolean AllowGlyphSkinning { get; set; }
    }

    /// <summary>A command of the ribbon or the status bar. Its links on screen follow its caption, state and images.</summary>
    public class BarItem : Component
    {
        string caption = "";
        bool enabled = true;
        BarItemVisibility visibility;
        SuperToolTip superTip;

        public BarItem() { ImageOptions.Changed = OnChanged; }

        public string Caption { get => caption; set { caption = value; OnChanged(); } }
        public int Id { get; set; }
        public string Name { get; set; }
        public bool Enabled { get => enabled; set { enabled = value; OnChanged(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; OnChanged(); } }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public SuperToolTip SuperTip { get => superTip; set { superTip = value; OnChanged(); } }
        /// <summary>
        /// Stored only: status bar items stay in their left-to-right order here, while DevExpress
        /// moves items aligned Right to the right end of the status bar.
        /// </summary>
        public BarItemLinkAlignment Alignment { get; set; }

        public event ItemClickEventHandler ItemClick;

        /// <summary>Raises ItemClick as a click on the item does; a disabled item does nothing.</summary>
        public void PerformClick()
        {
            if (Enabled) ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }

        internal bool IsShown => visibility == BarItemVisibility.Always || visibility == BarItemVisibility.OnlyInRuntime;
        internal event EventHandler Changed;
        private protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class BarButtonItem : BarItem
    {
        RibbonItemStyles ribbonStyle;
        public RibbonItemStyles RibbonStyle { get => ribbonStyle; set { ribbonStyle = value; OnChanged(); } }
    }

    public class BarStaticItem : BarItem { }

    /// <summary>An item that hosts an editor; with a progress bar editor its EditValue is the progress shown.</summary>
    public class BarEditItem : BarItem
    {
        RepositoryItem edit;
        object editValue;
        int editWidth = 100;

        public RepositoryItem Edit { get => edit; set { edit = value; OnChanged(); } }
        public object EditValue { get => editValue; set { editValue = value; OnChanged(); } }
        public int EditWidth { get => editWidth; set { editWidth = value; OnChanged(); } }
    }

    public class BarItemLinkCollection : BindingList<BarItem> { }

    /// <summary>Draws bar items as tool strip items and keeps them in step with the items.</summary>
    internal static class BarItemView
    {
        internal static ToolStripItem Create(BarItem item, RibbonControl ribbon, bool statusBar)
        {
            ToolStripItem ti;
            if (item is BarEditItem edit && edit.Edit is RepositoryItemProgressBar) ti = new ToolStripProgressBar();
            else if (statusBar) ti = new ToolStripStatusLabel();
            else ti = new ToolStripButton();
            ti.Click += (s, e) => item.PerformClick();
            EventHandler changed = (s, e) => Apply(item, ti, ribbon);
            item.Changed += changed;
            ti.Disposed += (s, e) => item.Changed -= changed;
            Apply(item, ti, ribbon);
            return ti;
        }

        static void Apply(BarItem item, ToolStripItem ti, RibbonControl ribbon)
        {
            ti.Visible = item.IsShown;
            ti.Enabled = item.Enabled;
            // Only the text that GetText gives is shown, as a plain Windows Forms tooltip, not the
            // formatted tip that DevExpress draws.
            ti.ToolTipText = item.SuperTip?.GetText();
            if (ti is ToolStripProgressBar bar)
            {
                var edit = (RepositoryItemProgressBar)((BarEditItem)item).Edit;
                bar.Minimum = edit.Minimum;
                bar.Maximum = Math.Max(edit.Minimum, edit.Maximum);
                bar.Width = ((BarEditItem)item).EditWidth;
                int value = 0;
                try { value = Convert.ToInt32(((BarEditItem)item).EditValue ?? 0); } catch (FormatException) { } catch (InvalidCastException) { }
                bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value));
                return;
            }
            ti.Text = item.Caption;
            var o = item.ImageOptions;
            bool large = item is BarButtonItem b && (b.RibbonStyle & RibbonItemStyles.Large) != 0 || o.LargeImage != null || o.LargeImageIndex >= 0;
            // Indexed images come only from an ImageCollection here; with a Windows Forms
            // ImageList in Images or LargeImages an index gives no image, though DevExpress
            // accepts an ImageList there too.
            Image small = o.Image ?? (ribbon?.Images as ImageCollection)?.Images.At(o.ImageIndex);
            Image big = o.LargeImage ?? (ribbon?.LargeImages as ImageCollection)?.Images.At(o.LargeImageIndex);
            ti.Image = large ? big ?? small : small ?? big;
            ti.ImageScaling = large ? ToolStripItemImageScaling.None : ToolStripItemImageScaling.SizeToFit;
            ti.DisplayStyle = ti.Image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            ti.TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
        }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    [Flags]
    public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }

    public class RibbonPageGroup : Component
    {
        string text = "";
        bool visible = true;
        internal RibbonPage Page;

        public RibbonPageGroup() { ItemLinks.ListChanged += (s, e) => Page?.Ribbon?.Rebuild(); }

        public string Name { get; set; }
        public string Text { get => text; set { text = value; Page?.Ribbon?.Rebuild(); } }
        public bool Visible { get => visible; set { visible = value; Page?.Ribbon?.Rebuild(); } }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }

    public class RibbonPageGroupCollection : BindingList<RibbonPageGroup>
    {
        public void AddRange(RibbonPageGroup[] groups) { foreach (var g in groups) Add(g); }
    }

    public class RibbonPage : Component
    {
        string text = "";
        bool visible = true;
        internal RibbonControl Ribbon;

        public RibbonPage()
        {
            Groups.ListChanged += (s, e) =>
            {
                foreach (var g in Groups) g.Page = this;
                Ribbon?.Rebuild();
            };
        }

        public string Name { get; set; }
        public string Text { get => text; set { text = value; Ribbon?.Rebuild(); } }
        public bool Visible { get => visible; set { visible = value; Ribbon?.Rebuild(); } }
        public RibbonPageGroupCollection Groups { get; } = new RibbonPageGroupCollection();
    }

    public class RibbonPageCollection : BindingList<RibbonPage>
    {
        public void AddRange(RibbonPage[] pages) { foreach (var p in pages) Add(p); }
    }

    public class RibbonBarItems : Collection<BarItem>
    {
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
    }

    public class RibbonQuickAccessToolbar
    {
        /// <summary>
        /// Stored only; no customize button is drawn here whatever its value, whereas DevExpress
        /// shows or hides the quick access toolbar's customize item with it.
        /// </summary>
        public bool ShowCustomizeItem { get; set; } = true;
    }

    /// <summary>
    /// The ribbon: one tab per visible page; each tab shows its visible groups as labelled runs of buttons.
    /// Items follow their caption, visibility, enabled state, tooltip and images, and raise ItemClick when clicked.
    /// </summary>
    public class RibbonControl : Control, ISupportInitialize, IDXMenuManager
    {
        readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        int initCount;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Height = 140;
            Controls.Add(tabs);
            Pages.ListChanged += (s, e) =>
            {
                foreach (var p in Pages) p.Ribbon = this;
                Rebuild();
            };
        }

        public RibbonBarItems Items { get; } = new RibbonBarItems();
        public RibbonPageCollection Pages { get; } = new RibbonPageCollection();
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public int MaxItemId { get; set; }
        /// <summary>
        /// These three are kept for code that sets them but are never drawn here, unlike
        /// DevExpress, where they are the application button's image, the ribbon's minimize button
        /// and its search box.
        /// </summary>
        public BarItemImageOptions ApplicationButtonImageOptions { get; } = new BarItemImageOptions();
        public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem();
        public BarEditItem SearchEditItem { get; } = new BarEditItem();
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();

        internal void Rebuild()
        {
            if (initCount > 0) return;
            var old = tabs.TabPages.Cast<TabPage>().ToList();
            tabs.TabPages.Clear();
            foreach (var page in old) page.Dispose();
            foreach (var page in Pages.Where(p => p.Visible))
            {
                var strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, AutoSize = false };
                foreach (var group in page.Groups.Where(g => g.Visible))
                {
                    if (strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                    strip.Items.Add(new ToolStripLabel(group.Text + ":") { ForeColor = SystemColors.GrayText });
                    foreach (var item in group.ItemLinks) strip.Items.Add(BarItemView.Create(item, this, false));
                }
                var tab = new TabPage(page.Text);
                tab.Controls.Add(strip);
                tabs.TabPages.Add(tab);
            }
        }

        void ISupportInitialize.BeginInit() => initCount++;

        void ISupportInitialize.EndInit()
        {
            if (initCount > 0) initCount--;
            Rebuild();
        }
    }

    /// <summary>The status bar under a ribbon form: static items as labels, progress editors as progress bars.</summary>
    public class RibbonStatusBar : Control
    {
        readonly StatusStrip strip = new StatusStrip { Dock = DockStyle.Fill, SizingGrip = false };

        public RibbonStatusBar()
        {
            Dock = DockStyle.Bottom;
            Height = 24;
            Controls.Add(strip);
            ItemLinks.ListChanged += (s, e) => Rebuild();
        }

        public RibbonControl Ribbon { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        void Rebuild()
        {
            var old = strip.Items.Cast<ToolStripItem>().ToList();
            strip.Items.Clear();
            foreach (var item in old) item.Dispose();
            foreach (var item in ItemLinks) strip.Items.Add(BarItemView.Create(item, Ribbon, true));
        }
    }

    /// <summary>A form with a ribbon on top and a ribbon status bar at the bottom.</summary>
    public class RibbonForm : XtraForm
    {
        RibbonControl ribbon;
        RibbonStatusBar statusBar;

        public RibbonControl Ribbon { get => ribbon; set { ribbon = value; Attach(value); } }
        public RibbonStatusBar StatusBar { get => statusBar; set { statusBar = value; Attach(value); } }

        void Attach(Control control)
        {
            if (control != null && !Controls.Contains(control)) Controls.Add(control);
        }
    }
}
