/*
 * Acts as the shell, owning the application's single main window and its lifetime. The window is
 * resolved lazily the first time it is shown, and its shown and closed events are forwarded as the
 * shell's own events. Before each show and each reload, the cache is preloaded with the modules
 * licensed to the current user. A reload clears the shared caches, rebuilds the security object
 * and resets the window in place. Closing and exiting both go through CloseMainWindow, so a window
 * that refuses to close stops the exit.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;

using DevExpress.XtraEditors.Repository;
using Jalbeno.Core;
using Jalbeno.Core.Events;
using Jalbeno.Core.Forms.Taskbar;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Modularity;
using Jalbeno.Core.Regions;
using Jalbeno.Core.License;

using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Messages;
using Jalbeno.Core.Notifications;

using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Core.Security;
using Jalbeno.Core.FieldConverter.Tools;

using Jalbeno.Core.Features;
using Jalbeno.Core.Forms;

using Jalbeno.Framework.Composite.Events;

namespace Jalbeno
{
    public class MainShell
        : IShell
    {
        private readonly ILicenseManager m_licenseManager;

        public MainShell(  ILicenseManager licenseManager )
        {
            m_licenseManager = licenseManager;
        }

        /// <summary>
        /// Null until the first ShowMainWindow, and set back to null once a close succeeds.
        /// </summary>
        private IMainWindow m_mainWindow;

        #region IShell implementation

        public event EventHandler MainWindowShown;

        public IMainWindow MainWindow => m_mainWindow;

        public bool IsApplicationExiting { get; private set; }

        /// <summary>
        /// Returns true when no window exists. The field is cleared only if Close reports success,
        /// so a refused close keeps the same window for later calls.
        /// </summary>
        public bool CloseMainWindow()
        {
            if (m_mainWindow == null)
            {
                return true;
            }

            var result = m_mainWindow.Close();
            if (result)
            {
                m_mainWindow = null;
            }
            return result;
        }


        /// <summary>
        /// A new window is resolved and subscribed only when none is held, so repeated calls reuse
        /// it. PreLoad runs on every call, however, before the window is shown.
        /// </summary>
        public void ShowMainWindow()
        {
            if (m_mainWindow == null)
            {
                m_mainWindow = Dependency.Resolve<IMainWindow>();
                m_mainWindow.WindowShown += MainWindowOnWindowShown;
                m_mainWindow.WindowClosed += MainWindowOnWindowClosed;
            }
            PreLoad();

            m_mainWindow.Show();
        }

        /// <summary>
        /// Asks the license manager which modules the current ts_evt user is assigned and hands
        /// them to the basic cache to preload.
        /// </summary>
        private void PreLoad()
        {
            ts_Module assignedModules = m_licenseManager.GetAssignedModules(ts_evt.Security.User);
            ts_evt.BasicCache.PreLoad(assignedModules);
        }

        private void MainWindowOnWindowShown(object sender, EventArgs e)
        {
            MainWindowShown?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler MainWindowClosed;

        private void MainWindowOnWindowClosed(object sender, EventArgs e)
        {
            MainWindowClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clears the basic cache, the data cache and the totals data before PreLoad. PreLoad here
        /// uses the security object still in place, since it is only replaced afterwards.
        /// </summary>
        public void ReLoadMainWindow()
        {
            ts_evt.BasicCache.Clear();
            ts_evt.DataCache.Clear();
            DataClasses.Perso.Summen.SummenDAL.Clear();
            PreLoad();

            try
            {
                // If the user is inactive, the error is shown, the application exit is attempted
                // and the rest of the reload is skipped, so the window is not reset.
                ts_evt.Security = new ts_Security();
            }
            catch (UserInactiveException exc)
            {
                MessageBox.Show(exc.Message, Core.Forms.Properties.Resources.MainShell_ReLoadMainWindow_UserInactiv_Caption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                ExitApplication();
                return;
            }

            ts_evt.InitializeCurrency();

            IActivityDepartmentInformationService aiSiS;
            // Optional services are reset only when they can be resolved; if they are missing, the
            // step is skipped without error.
            if (Dependency.TryResolve<IActivityDepartmentInformationService>(out aiSiS))
            {
                aiSiS.ResetData();
            }
            
            IEventAggregator eventAggregator;
            if (Dependency.TryResolve(out eventAggregator))
            {
                // Publishes the cache reset event with a null payload, so subscribers must not
                // rely on an argument.
                eventAggregator.GetEvent<ResetCacheEvent>().Publish(null);
            }

            // Assumes a window exists, so the main window must have been shown and not closed
            // before a reload.
            m_mainWindow.ResetForm();
            m_mainWindow.InitializeForm();
        }

        /// <summary>
        /// Closes the main window first; if it refuses, Application.Exit is never called.
        /// Application.Exit with CancelEventArgs lets any open form cancel. IsApplicationExiting
        /// becomes true only when no form cancelled.
        /// </summary>
        public bool ExitApplication()
        {
            if (!CloseMainWindow())
            {
                return false;
            }

            var args = new CancelEventArgs();
            Application.Exit(args);
            if (args.Cancel)
            {
                return false;
            }

            IsApplicationExiting = true;
            return true;
        }

        #endregion
    }
}
