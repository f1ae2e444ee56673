// Stand-in for the DevExpress WinForms controls (replacement written for this project; not DevExpress code).
// Forms, buttons, labels, panels, the split container and the value editors, built on Windows Forms controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class FormIconOptions
    {
        readonly Form owner;
        internal FormIconOptions(Form owner) { this.owner = owner; }
        public Icon Icon { get => owner.Icon; set { if (value != null) owner.Icon = value; } }
    }

    public class XtraForm : Form
    {
        public XtraForm() { IconOptions = new FormIconOptions(this); }
        public FormIconOptions IconOptions { get; }
    }

    public class SimpleButtonImageOptions
    {
        readonly Button owner;
        internal SimpleButtonImageOptions(Button owner) { this.owner = owner; }

        public Image Image
        {
            get => owner.Image;
            set
            {
                owner.Image = value;
                owner.ImageAlign = ContentAlignment.MiddleLeft;
                owner.TextImageRelation = TextImageRelation.ImageBeforeText;
            }
        }
    }

    public class SimpleButton : Button
    {
        SuperToolTip superTip;

        public SimpleButton() { ImageOptions = new SimpleButtonImageOptions(this); }

        public SimpleButtonImageOptions ImageOptions { get; }
        public SuperToolTip SuperTip { get => superTip; set { superTip = value; SuperToolTip.Attach(this, value); } }

        /// <summary>Raises Click when the button is enabled, also while its form is not on screen.</summary>
        public new void PerformClick()
        {
            if (Enabled) OnClick(EventArgs.Empty);
        }
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed += (s, e) => ApplyAppearance();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        void ApplyAppearance()
        {
            if (Appearance.Options.UseFont && Appearance.Font != null) Font = Appearance.Font;
            if (!Appearance.ForeColor.IsEmpty) ForeColor = Appearance.ForeColor;
            if (!Appearance.BackColor.IsEmpty) BackColor = Appearance.BackColor;
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl() { BorderStyle = BorderStyle.FixedSingle; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public enum SplitCollapsePanel { None, Panel1, Panel2 }

    /// <summary>Two panels with a movable splitter; the collapse panel can be hidden with Collapsed.</summary>
    public class SplitContainerControl : Control, ISupportInitialize
    {
        readonly SplitContainer split = new SplitContainer { Dock = DockStyle.Fill };
        int splitterPosition = -1;
        bool collapsed;
        SplitCollapsePanel collapsePanel;

        public SplitContainerControl()
        {
            Size = new Size(400, 200);
            Controls.Add(split);
        }

        public SplitterPanel Panel1 => split.Panel1;
        public SplitterPanel Panel2 => split.Panel2;

        public SplitCollapsePanel CollapsePanel { get => collapsePanel; set { collapsePanel = value; ApplyCollapsed(); } }

        public int SplitterPosition
        {
            get => split.SplitterDistance;
            set { splitterPosition = value; ApplySplitter(); }
        }

        public bool Collapsed { get => collapsed; set { collapsed = value; ApplyCollapsed(); } }

        void ApplySplitter()
        {
            if (splitterPosition < 0) return;
            int max = split.Width - split.Panel2MinSize - split.SplitterWidth;
            if (max > split.Panel1MinSize) split.SplitterDistance = Math.Max(split.Panel1MinSize, Math.Min(splitterPosition, max));
        }

        void ApplyCollapsed()
        {
            split.Panel1Collapsed = collapsed && collapsePanel == SplitCollapsePanel.Panel1;
            split.Panel2Collapsed = collapsed && collapsePanel == SplitCollapsePanel.Panel2;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            split.Bounds = ClientRectangle;
            ApplySplitter();
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => ApplySplitter();
    }

    /// <summary>Base of the value editors: an EditValue shown by an inner Windows Forms control.</summary>
    public abstract class BaseEdit : Control
    {
        object editValue;
        SuperToolTip superTip;
        private protected bool syncing;

        protected BaseEdit() { Size = new Size(100, 20); }

        /// <summary>
        /// Stored only; no context menu is built from it here, while DevExpress editors use it for
        /// their menus.
        /// </summary>
        public IDXMenuManager MenuManager { get; set; }

        public SuperToolTip SuperTip
        {
            get => superTip;
            set { superTip = value; foreach (Control c in Controls) SuperToolTip.Attach(c, value); }
        }

        public virtual object EditValue
        {
            get => editValue;
            set
            {
                value = ConvertValue(value);
                if (Equals(editValue, value)) return;
                editValue = value;
                syncing = true;
                try { ShowValue(); } finally { syncing = false; }
                OnEditValueChanged();
            }
        }

        public event EventHandler EditValueChanged;

        /// <summary>The text the editor shows for its value.</summary>
        public override string Text
        {
            get => DisplayText(editValue);
            set => EditValue = value;
        }

        protected virtual object ConvertValue(object value) => value;
        protected virtual string DisplayText(object value) => FormatInfo.DefaultText(value);
        protected abstract void ShowValue();
        protected virtual void OnEditValueChanged() => EditValueChanged?.Invoke(this, EventArgs.Empty);

        protected void Host(Control inner)
        {
            inner.Dock = DockStyle.Fill;
            Controls.Add(inner);
            Height = inner.PreferredSize.Height;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (Controls.Count > 0) Controls[0].Focus();
        }
    }

    /// <summary>A combo box whose value is any object; the list comes from Properties.Items.</summary>
    public class ComboBoxEdit : BaseEdit
    {
        readonly ComboBox combo = new ComboBox();
        int lastIndex = -1;

        public ComboBoxEdit()
        {
            Properties.Changed += (s, e) => ApplyProperties();
            combo.SelectedIndexChanged += (s, e) => { if (!syncing && combo.SelectedIndex >= 0) EditValue = Properties.Items[combo.SelectedIndex]; };
            combo.TextChanged += (s, e) => { if (!syncing && combo.DropDownStyle == ComboBoxStyle.DropDown && combo.SelectedIndex < 0) EditValue = combo.Text; };
            Host(combo);
        }

        public RepositoryItemComboBox Properties { get; } = new RepositoryItemComboBox();

        public int SelectedIndex
        {
            get => Properties.Items.IndexOf(EditValue);
            set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null;
        }

        public object SelectedItem
        {
            get { int i = SelectedIndex; return i >= 0 ? Properties.Items[i] : null; }
            set => SelectedIndex = Properties.Items.IndexOf(value);
        }

        public event EventHandler SelectedIndexChanged;

        void ApplyProperties()
        {
            syncing = true;
            try
            {
                combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
                // ReadOnly disables the inner combo box here, so it is greyed and cannot take
                // focus; a DevExpress read-only editor keeps its normal look and can still be
                // focused.
                combo.Enabled = !Properties.ReadOnly;
                combo.Items.Clear();
                foreach (var item in Properties.Items) combo.Items.Add(item);
                ShowValue();
            }
            finally { syncing = false; }
            CheckIndexChanged();
        }

        protected override void ShowValue()
        {
            int i = SelectedIndex;
            if (i < combo.Items.Count) combo.SelectedIndex = i;
            if (i < 0 && combo.DropDownStyle == ComboBoxStyle.DropDown) combo.Text = Text;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            CheckIndexChanged();
        }

        void CheckIndexChanged()
        {
            int i = SelectedIndex;
            if (i == lastIndex) return;
            lastIndex = i;
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A numeric editor; its EditValue is a decimal, whole when Properties.IsFloatValue is false, or null (shown empty).</summary>
    public class SpinEdit : BaseEdit
    {
        /// <summary>
        /// The spin box clamps what it shows to plus or minus one billion while EditValue keeps the
        /// value set; a DevExpress SpinEdit has no limit while MinValue and MaxValue are both zero.
        /// </summary>
        readonly NumericUpDown spin = new NumericUpDown { Minimum = -1000000000m, Maximum = 1000000000m };

        public SpinEdit()
        {
            // A float value is always shown with two decimals in the spin box, whatever format the
            // properties set, whereas DevExpress formats the edited text by those settings.
            Properties.Changed += (s, e) => { spin.DecimalPlaces = Properties.IsFloatValue ? 2 : 0; EditValue = EditValue; };
            spin.ValueChanged += (s, e) => { if (!syncing) EditValue = spin.Value; };
            Host(spin);
            EditValue = 0m;
        }

        public RepositoryItemSpinEdit Properties { get; } = new RepositoryItemSpinEdit();

        protected override object ConvertValue(object value)
        {
            if (value == null || value == DBNull.Value || (value is string s && s.Trim() == "")) return null;
            decimal d = Convert.ToDecimal(value, CultureInfo.CurrentCulture);
            return Properties.IsFloatValue ? d : Math.Round(d);
        }

        protected override string DisplayText(object value) => Properties.DisplayFormat.IsSet ? Properties.DisplayFormat.Format(value) : FormatInfo.DefaultText(value);

        protected override void ShowValue()
        {
            if (EditValue == null) spin.Text = "";
            else spin.Value = Math.Max(spin.Minimum, Math.Min(spin.Maximum, (decimal)EditValue));
        }
    }

    /// <summary>A date editor; EditValue is a DateTime or null (shown empty); Text is the short date.</summary>
    public class DateEdit : BaseEdit
    {
        readonly DateTimePicker picker = new DateTimePicker { Format = DateTimePickerFormat.Short };

        public DateEdit()
        {
            picker.ValueChanged += (s, e) => { if (!syncing) EditValue = picker.Value.Date; };
            Host(picker);
            ShowValue();
        }

        public RepositoryItemDateEdit Properties { get; } = new RepositoryItemDateEdit();

        public DateTime DateTime
        {
            get => EditValue is DateTime d ? d : DateTime.MinValue;
            set => EditValue = value;
        }

        protected override object ConvertValue(object value)
        {
            if (value == null || value == DBNull.Value) return null;
            if (value is DateTime) return value;
            return DateTime.TryParse(Convert.ToString(value), out var d) ? d : (object)null;
        }

        protected override string DisplayText(object value)
        {
            if (!(value is DateTime d)) return "";
            return Properties.DisplayFormat.IsSet ? Properties.DisplayFormat.Format(d) : d.ToString("d");
        }

        protected override void ShowValue()
        {
            if (EditValue is DateTime d)
            {
                picker.Format = DateTimePickerFormat.Short;
                if (d >= picker.MinDate && d <= picker.MaxDate) picker.Value = d;
            }
            else
            {
                picker.Format = DateTimePickerFormat.Custom;
                picker.CustomFormat = " ";
            }
        }
    }
}
