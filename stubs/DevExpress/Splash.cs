// Stand-in for the DevExpress WinForms controls (replacement written for this project; not DevExpress code).
// Wait forms and the manager that shows them over a form while work runs.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;

namespace DevExpress.XtraWaitForm
{
    /// <summary>A small borderless form with a caption, a description and a moving progress bar.</summary>
    public class WaitForm : XtraForm
    {
        readonly Label caption = new Label { Text = "Please Wait", Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold), AutoSize = false, Dock = DockStyle.Top, Height = 20 };
        readonly Label description = new Label { Text = "Loading ...", AutoSize = false, Dock = DockStyle.Top, Height = 20 };

        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            ClientSize = new Size(260, 72);
            Padding = new Padding(8);
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Top, Height = 14 });
            Controls.Add(description);
            Controls.Add(caption);
        }

        public virtual void SetCaption(string caption) { this.caption.Text = caption; Refresh(); }
        public virtual void SetDescription(string description) { this.description.Text = description; Refresh(); }
    }
}

namespace DevExpress.XtraSplashScreen
{
    /// <summary>
    /// Shows a wait form of the given type centred over a form (or the screen) and updates its texts.
    /// The form runs on the calling thread; it repaints whenever a text is set.
    /// </summary>
    public class SplashScreenManager : Component
    {
        readonly Form parentForm;
        readonly Type splashFormType;
        WaitForm form;

        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut)
        {
            if (splashFormType == null || !typeof(WaitForm).IsAssignableFrom(splashFormType))
                throw new ArgumentException("The splash form type must derive from WaitForm.", nameof(splashFormType));
            this.parentForm = parentForm;
            this.splashFormType = splashFormType;
        }

        /// <summary>The manager of the form opened by ShowForm, while it is open.</summary>
        public static SplashScreenManager Default { get; private set; }

        public static void ShowForm(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened)
        {
            if (Default != null && Default.IsSplashFormVisible)
            {
                if (throwExceptionIfAlreadyOpened) throw new InvalidOperationException("The splash form has already been opened.");
                return;
            }
            Default = new SplashScreenManager(parentForm, splashFormType, useFadeIn, useFadeOut);
            Default.ShowWaitForm();
        }

        public bool IsSplashFormVisible => form != null && !form.IsDisposed && form.Visible;

        public void ShowWaitForm()
        {
            if (IsSplashFormVisible) return;
            form = (WaitForm)Activator.CreateInstance(splashFormType);
            var area = parentForm != null && parentForm.Visible ? parentForm.Bounds : Screen.PrimaryScreen.WorkingArea;
            form.Location = new Point(area.Left + (area.Width - form.Width) / 2, area.Top + (area.Height - form.Height) / 2);
            if (parentForm != null && parentForm.Visible) form.Show(parentForm); else form.Show();
            form.Refresh();
        }

        public void CloseWaitForm()
        {
            if (form != null) OnForm(f => { f.Close(); f.Dispose(); });
            form = null;
            if (Default == this) Default = null;
        }

        public void SetWaitFormCaption(string caption) => OnForm(f => f.SetCaption(caption));

        public void SetWaitFormDescription(string description) => OnForm(f => f.SetDescription(description));

        void OnForm(Action<WaitForm> action)
        {
            var f = form;
            if (f == null || f.IsDisposed) return;
            if (f.InvokeRequired) f.Invoke(action, f); else action(f);
        }
    }
}
