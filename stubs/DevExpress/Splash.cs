// Stand-in for the DevExpress WinForms controls (not served): the splash screen manager shows a form on its own thread.
using System;
using System.Threading;
using System.Windows.Forms;

namespace DevExpress.XtraSplashScreen
{
    public enum ParentFormState { Locked, Unlocked }

    public class SplashScreen : Form
    {
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }

    public class SplashScreenManager
    {
        private static readonly object s_lock = new object();
        private Form m_form;
        private Thread m_thread;

        public static SplashScreenManager Default { get; private set; }

        public static void ShowForm(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened, ParentFormState parentState)
        {
            lock (s_lock)
            {
                if (Default != null)
                {
                    if (throwExceptionIfAlreadyOpened)
                    {
                        throw new InvalidOperationException("Splash screen is already open.");
                    }
                    return;
                }

                var manager = new SplashScreenManager();
                var shown = new ManualResetEvent(false);
                manager.m_thread = new Thread(() =>
                {
                    manager.m_form = (Form)Activator.CreateInstance(splashFormType);
                    manager.m_form.Shown += (s, e) => shown.Set();
                    Application.Run(manager.m_form);
                    shown.Set();
                });
                manager.m_thread.IsBackground = true;
                manager.m_thread.SetApartmentState(ApartmentState.STA);
                manager.m_thread.Start();
                shown.WaitOne(5000);
                Default = manager;
            }
        }

        public static void CloseForm(bool throwExceptionIfAlreadyClosed)
        {
            lock (s_lock)
            {
                var manager = Default;
                if (manager == null)
                {
                    if (throwExceptionIfAlreadyClosed)
                    {
                        throw new InvalidOperationException("Splash screen is not open.");
                    }
                    return;
                }
                Default = null;
                var form = manager.m_form;
                if (form != null && form.IsHandleCreated && !form.IsDisposed)
                {
                    try
                    {
                        form.Invoke(new MethodInvoker(form.Close));
                    }
                    catch (InvalidOperationException)
                    {
                        // the form closed meanwhile
                    }
                }
                manager.m_thread.Join(5000);
            }
        }

        public void SendCommand(Enum cmd, object arg)
        {
            if (m_form is SplashScreen splash && splash.IsHandleCreated)
            {
                splash.BeginInvoke(new MethodInvoker(() => splash.ProcessCommand(cmd, arg)));
            }
        }
    }
}
