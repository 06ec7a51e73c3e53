// Stand-in for the DevExpress WinForms controls (not served): the splash screen manager shows one splash form at a time.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraSplashScreen
{
    public enum ParentFormState { Locked, Unlocked }

    public class SplashScreen : Form
    {
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }

    /// <summary>
    /// Shows the splash form on the calling thread, which keeps it painted while the start goes on.
    /// </summary>
    public class SplashScreenManager
    {
        private Form m_form;

        public static SplashScreenManager Default { get; private set; }

        public static void ShowForm(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened, ParentFormState parentState)
        {
            if (Default != null)
            {
                if (throwExceptionIfAlreadyOpened)
                {
                    throw new InvalidOperationException("Splash screen is already open.");
                }
                return;
            }

            var form = (Form)Activator.CreateInstance(splashFormType);
            form.TopMost = true;
            form.Show(parentForm);
            form.Refresh();
            Default = new SplashScreenManager { m_form = form };
        }

        public static void CloseForm(bool throwExceptionIfAlreadyClosed)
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
            manager.m_form.Close();
            manager.m_form.Dispose();
        }

        public void SendCommand(Enum cmd, object arg)
        {
            (m_form as SplashScreen)?.ProcessCommand(cmd, arg);
        }
    }
}
