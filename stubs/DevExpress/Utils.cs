// Stand-in for the DevExpress WinForms controls (replacement written for this project; not DevExpress code).
// Shared pieces: formats, appearances, super tooltips, image collections, layout options, behaviors.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public enum FormatType { None, Numeric, DateTime, Custom }

    /// <summary>How a value is turned into text: a .NET format string ("C", "F0") or a composite one ("{0:C}").</summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";

        internal bool IsSet => FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString);

        internal string Format(object value)
        {
            if (value == null || value == DBNull.Value) return "";
            if (!IsSet) return DefaultText(value);
            try
            {
                if (FormatString.Contains("{0")) return string.Format(CultureInfo.CurrentCulture, FormatString, value);
                return value is IFormattable f ? f.ToString(FormatString, CultureInfo.CurrentCulture) : Convert.ToString(value);
            }
            catch (FormatException) { return DefaultText(value); }
        }

        internal static string DefaultText(object value)
        {
            if (value == null || value == DBNull.Value) return "";
            if (value is DateTime d) return d.TimeOfDay == TimeSpan.Zero ? d.ToString("d") : d.ToString("g");
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>Formats a summary or caption pattern; an empty pattern shows the bare value.</summary>
        internal static string Composite(string pattern, object value)
        {
            if (string.IsNullOrEmpty(pattern)) return DefaultText(value);
            try { return string.Format(CultureInfo.CurrentCulture, pattern, value); }
            catch (FormatException) { return DefaultText(value); }
        }
    }

    public class AppearanceOptions
    {
        internal Action Changed;
        bool useFont;
        public bool UseFont { get => useFont; set { useFont = value; Changed?.Invoke(); } }
    }

    /// <summary>Colors and font applied to a control or a grid row.</summary>
    public class AppearanceObject
    {
        Color backColor, backColor2, foreColor;
        Font font;

        public AppearanceObject() { Options.Changed = OnChanged; }

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public Color BackColor { get => backColor; set { backColor = value; OnChanged(); } }
        public Color BackColor2 { get => backColor2; set { backColor2 = value; OnChanged(); } }
        public Color ForeColor { get => foreColor; set { foreColor = value; OnChanged(); } }
        public Font Font { get => font; set { font = value; OnChanged(); } }

        internal event EventHandler Changed;
        void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public abstract class BaseToolTipItem { }

    public class ToolTipItem : BaseToolTipItem
    {
        public string Text { get; set; } = "";
        public int LeftIndent { get; set; }
    }

    public class ToolTipTitleItem : ToolTipItem { }

    public class ToolTipSeparatorItem : BaseToolTipItem { }

    public class ToolTipItemCollection : Collection<BaseToolTipItem> { }

    /// <summary>A tooltip made of title, text and separator lines; shown as a plain multi-line tooltip.</summary>
    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();

        internal string GetText()
        {
            var lines = Items.Select(i => i is ToolTipItem t ? new string(' ', Math.Max(0, t.LeftIndent / 3)) + t.Text : "----------");
            return string.Join(Environment.NewLine, lines);
        }

        static ToolTip shared;

        internal static void Attach(Control control, SuperToolTip tip)
        {
            if (shared == null) shared = new ToolTip();
            shared.SetToolTip(control, tip?.GetText());
        }
    }

    /// <summary>The images of an ImageCollection, with optional key names.</summary>
    public class Images : Collection<Image>
    {
        readonly List<string> keys = new List<string>();

        /// <summary>Names an image; a name given before its image exists is kept for it.</summary>
        public void SetKeyName(int index, string name)
        {
            while (keys.Count <= index) keys.Add(null);
            keys[index] = name;
        }

        internal Image At(int index) => index >= 0 && index < Count ? this[index] : null;
    }

    /// <summary>The serialized images of an ImageCollection as a designer stores them.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        internal readonly List<Image> Images = new List<Image>();

        public ImageCollectionStreamer(ImageCollection collection)
        {
            if (collection != null) Images.AddRange(collection.Images);
        }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }

        public Size ImageSize { get; set; } = new Size(16, 16);
        public Images Images { get; } = new Images();

        public ImageCollectionStreamer ImageStream
        {
            get => new ImageCollectionStreamer(this);
            set
            {
                Images.Clear();
                if (value != null) foreach (var image in value.Images) Images.Add(image);
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>Which parts of a layout to save or restore; this stand-in always uses its full layout.</summary>
    public class OptionsLayoutBase
    {
        public static OptionsLayoutBase FullLayout { get; } = new OptionsLayoutBase();
    }
}

namespace DevExpress.Utils.Menu
{
    /// <summary>Implemented by the controls that provide menus to editors (the ribbon).</summary>
    public interface IDXMenuManager { }
}

namespace DevExpress.Utils.Behaviors
{
    /// <summary>Holds the behaviors attached to controls of a form; the designer attaches none here.</summary>
    public class BehaviorManager : Component, ISupportInitialize
    {
        public BehaviorManager() { }
        public BehaviorManager(IContainer container) { container?.Add(this); }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
