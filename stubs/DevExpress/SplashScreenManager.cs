// Stands in for DevExpress.XtraSplashScreen.SplashScreenManager (DevExpress is not served by any registry).
// Own code on plain WinForms, only the members Lib calls: ShowForm runs the form on its own UI thread,
// like the real one, so it stays painted while the caller works.
using System;
using System.Threading;
using System.Windows.Forms;

namespace DevExpress.XtraSplashScreen
{
    public class SplashScreenManager
    {
        /// <summary>The manager of the form on screen; null when none is shown.</summary>
        public static SplashScreenManager Default { get; private set; }

        Form form;
        Thread thread;

        public bool IsSplashFormVisible => form != null && !form.IsDisposed;

        public static void ShowForm(Type formType)
        {
            if (Default != null && Default.IsSplashFormVisible) throw new InvalidOperationException("Splash Form has already been displayed");
            SplashScreenManager m = new SplashScreenManager();
            Exception hata = null;
            ManualResetEvent hazir = new ManualResetEvent(false);
            m.thread = new Thread(() =>
            {
                try
                {
                    m.form = (Form)Activator.CreateInstance(formType);
                    m.form.Shown += (s, e) => hazir.Set();
                    Application.Run(m.form);
                }
                catch (Exception e) { hata = e; }
                hazir.Set();
            });
            m.thread.IsBackground = true;
            m.thread.SetApartmentState(ApartmentState.STA);
            m.thread.Start();
            hazir.WaitOne();
            if (hata != null) throw hata;
            Default = m;
        }

        public static void CloseForm()
        {
            SplashScreenManager m = Default;
            if (m == null) return;
            Default = null;
            if (m.IsSplashFormVisible) m.form.Invoke(new MethodInvoker(m.form.Close));
            m.thread.Join();
        }

        public void SetWaitFormCaption(string caption)
        {
            form.Invoke(new MethodInvoker(() => (form as XtraWaitForm.WaitForm)?.SetCaption(caption)));
        }

        public void SetWaitFormDescription(string description)
        {
            form.Invoke(new MethodInvoker(() => (form as XtraWaitForm.WaitForm)?.SetDescription(description)));
        }
    }

    /// <summary>Base of splash screens: a borderless, centred, top-most form.</summary>
    public class SplashScreen : Form
    {
        public SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
        }
    }
}

namespace DevExpress.XtraWaitForm
{
    /// <summary>Base of wait forms; the manager passes caption and description to these overrides.</summary>
    public class WaitForm : XtraSplashScreen.SplashScreen
    {
        public virtual void SetCaption(string caption) { }
        public virtual void SetDescription(string description) { }
    }
}
