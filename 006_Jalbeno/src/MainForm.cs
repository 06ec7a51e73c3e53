/*
 * Hosts the main window: it registers the document and dock regions, subscribes to application
 * events and routes them to the status strip, progress bar, info bar and toast alerts. Event
 * handlers are subscribed with ThreadOption.UIThread, so they update controls on the UI thread;
 * the progress handlers share m_progressLock and the toast handlers share m_alertControlLock and
 * the dictionary lock. Loading builds the tool and menu strips, taskbar and visual settings;
 * showing then runs system checks and auto-start commands before raising WindowShown. Closing goes
 * through OnFormClosing and InternalClose, which decides between handing the exit to the shell and
 * closing documents and alerts itself.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils.Taskbar.Core;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Jalbeno.Core;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Events;
using Jalbeno.Core.Extensions;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Regions;
using Jalbeno.Core.Forms.Taskbar;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Notification;
using Jalbeno.Core.Regions;
using Jalbeno.Core.SystemChecks;
using Jalbeno.Framework.Composite.Events;
using Jalbeno.Framework.Composite.Regions;
using FormTools = Jalbeno.Framework.Forms.FormTools;
using System.Collections.Generic;
using Jalbeno.Properties;
using ts_DataSetting_C = Jalbeno.DataClasses.ts_DataSetting_C;
using Jalbeno.Framework.Extensions;
namespace Jalbeno
{
    public partial class MainForm : XtraForm, IMainWindow
    {
        /// <summary>
        /// Id of the one notifier that currently owns the progress bar, or null when the bar is
        /// free; set by OnStartProgress and cleared by OnEndProgress.
        /// </summary>
        private string                                       m_progressNotifierId;
        private readonly object                              m_progressLock               = new object();
        /// <summary>
        /// Serializes rebuilding the shared alert buttons and showing a toast, and also guards the
        /// copy-and-close loop in CloseAllAlertForms.
        /// </summary>
        private readonly object                              m_alertControlLock           = new object();
        private readonly object                              m_activeAlertFormsDictionaryLock = new object();
        /// <summary>
        /// Open toast forms keyed by notification id, compared ignoring case; entries are added
        /// when a form loads and removed when it closes.
        /// </summary>
        private readonly Dictionary<string, AlertFormCore> m_activeAlertFormsDictionary     = new Dictionary<string, AlertFormCore>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// True only while IMainWindow.Close is running; InternalClose reads it to tell a
        /// programmatic close from any other close.
        /// </summary>
        private bool                                         m_isIMainWindowClosing;
        private readonly IShell                              m_shell;
        /// <summary>
        /// Set in OnFormClosed, so IMainWindow.Close can report whether the close really happened
        /// or was cancelled.
        /// </summary>
        private bool                                         m_isClosed;
        private readonly ICommandService                     m_commandService;
        private readonly ISystemCheckService                 m_systemCheckService;

        /// <summary>
        /// Win32 call used by the handle counter; the flag 0 asks for GDI object counts and 1 for
        /// USER object counts.
        /// </summary>
        [DllImport("User32", EntryPoint = "GetGuiResources")]
        private static extern int GetGuiResources(         IntPtr hProcess, int uiFlags);
        public MainForm(IShell shell, IRegionManager regionManager, IEventAggregator eventAggregator, ICommandService commandService, ISystemCheckService systemCheckService)
        {
            m_shell = shell;
            m_commandService = commandService;
            m_systemCheckService = systemCheckService;
            InitializeComponent();

            // The handle counter label stays hidden until HandleCounterEnabled turns it on
            // together with its timer.
            tssHandleCounter.Available = false;

            // Exposes the document view's two managers as named regions so other code can place
            // views by region name.
            regionManager.Regions.Add(MainRegionNames.DocumentRegion, devExpressDocumentView.DocumentManagerRegion);
            regionManager.Regions.Add(MainRegionNames.DockRegion, devExpressDocumentView.DockManagerRegion);

            // UIThread delivery lets these handlers touch controls directly even when the events
            // are published from worker threads.
            eventAggregator.GetEvent<NotifyStatusTextChangeEvent>().Subscribe(OnNotifyStatusTextChange, ThreadOption.UIThread);
            eventAggregator.GetEvent<StartProgressEvent>().Subscribe(OnStartProgress, ThreadOption.UIThread);
            eventAggregator.GetEvent<NotifyProgressChangedEvent>().Subscribe(OnNotifyProgressChanged, ThreadOption.UIThread);
            eventAggregator.GetEvent<EndProgressEvent>().Subscribe(OnEndProgress, ThreadOption.UIThread);
            eventAggregator.GetEvent<ApplicationConfigurationChanged>().Subscribe(OnApplicationConfigurationChanged, ThreadOption.UIThread);
            
            eventAggregator.GetEvent<DisplayInfoBarEvent>().Subscribe(OnDisplayInfoBarEvent, ThreadOption.UIThread);
            eventAggregator.GetEvent<DisplayToastNotificationEvent>().Subscribe(OnDisplayToastNotificationEvent, ThreadOption.UIThread);
        }

        private void OnDisplayInfoBarEvent(IInfoBarData data)
        {
            infoBarControl.AddInfo(data);
        }

        /// <summary>
        /// Runs once the window is visible: system checks first, then auto-start commands, and only
        /// after both is WindowShown raised to listeners.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_systemCheckService.RunChecks();
            m_commandService.ExecuteAutoStartCommands();
            OnWindowShown();

        }

        private void OnWindowShown()
        {
            WindowShown?.Invoke(this, EventArgs.Empty);
        }

        private void OnApplicationConfigurationChanged(object ignore)
        {
            ApplyVisualApplicationSettings();
        }

        /// <summary>
        /// Reading a control's Handle must happen on the UI thread, so a call from another thread
        /// is marshalled with Invoke, which blocks until the delegate has run and filled
        /// resultValue.
        /// </summary>
        IntPtr IMainWindow.Handle
        {
            get
            {
                IntPtr resultValue = IntPtr.Zero;
                if (this.InvokeRequired)
                {
                    this.Invoke(
                        new MethodInvoker(
                            delegate
                            {
                                resultValue = this.Handle;
                            }
                        )
                    );
                }
                else
                {
                    resultValue = this.Handle;
                }

                return(resultValue);
            }
        }

        /// <summary>
        /// Reads the caption suffix and background color from global settings and applies them to
        /// the title, menu strips and status strip, then syncs the handle counter with the global
        /// flag.
        /// </summary>
        public void ApplyVisualApplicationSettings()
        {
            var captionExtension = ts_DataSetting_C.GetGlobalSetting<string>("DBSetting", "MainTitel");
            Text = "jalbeno v4".AddWithBrackets(captionExtension);
            var backColor        = Color.FromArgb(ts_DataSetting_C.GetGlobalSetting<int>("DBSetting", "MainBackColorARGB"));
            // A stored value that compares equal to Color.Empty through ARGBEquals (for example 0,
            // since FromArgb(0) has ARGB 0) falls back to the system control color.
            if (backColor.ARGBEquals(Color.Empty))
            {
                backColor = SystemColors.Control;
            }

            // Only MenuStrip controls in the top panel take the color; other tool strips keep
            // their own.
            foreach (Control control in toolStripContainer.TopToolStripPanel.Controls)
            {
                if (control is MenuStrip)
                {
                    control.BackColor = backColor;
                }
            }

            statusStrip.BackColor = backColor;
            Icon                  = FormTools.DefaultIcon;
            HandleCounterEnabled  = DataClasses.Global.ts_evt.HandleCounterEnabled;
        }

        /// <summary>
        /// Rebuilds the top panel from scratch: the panel is cleared first so repeated calls do not
        /// stack duplicate strips, and a strip is added only if the factory gave it at least one
        /// item.
        /// </summary>
        private void InitializeStrips()
        {
            tssLogin.Text = DataClasses.Global.ts_evt.Security.ToString();
            IToolbarFactory toolbarFactory = Dependency.Resolve<IToolbarFactory>();
            toolStripContainer.TopToolStripPanel.Controls.Clear();
            ToolStrip toolStrip = toolbarFactory.CreateToolbar<ToolStrip>("maintoolbar", ToolbarType.Strip);
            if (toolStrip.Items.Count > 0)
            {
                toolStripContainer.TopToolStripPanel.Controls.Add(toolStrip);
            }
            MenuStrip menuStrip = toolbarFactory.CreateToolbar<MenuStrip>("mainmenu", ToolbarType.Menu);
            if (menuStrip.Items.Count > 0)
            {
                toolStripContainer.TopToolStripPanel.Controls.Add(menuStrip);
            }
        }

        /// <summary>
        /// Undoes InitializeForm's strips after closing document views; CloseAllOpenDocumentViews'
        /// result is ignored here, so views that refuse to close stay open.
        /// </summary>
        public void ResetForm()
        {
            CloseAllOpenDocumentViews();
            toolStripContainer.TopToolStripPanel.Controls.Clear();
        }

        public void InitializeForm()
        {
            InitializeStrips();
            InitializeTaskbar();
            ApplyVisualApplicationSettings();
        }

        private void InitializeTaskbar()
        {
            ITaskbarService taskbarService = Dependency.Resolve<ITaskbarService>();
            DevExpressTaskbar taskbar = new DevExpressTaskbar(this.taskbarAssistant);
            taskbarService.ConfigureTaskbar(taskbar);
        }

        /// <summary>
        /// Hides the bar only for the notifier that owns it; an end from any other id, or an empty
        /// id, leaves the current progress untouched.
        /// </summary>
        private void OnEndProgress(string notifierId)
        {
            lock (this.m_progressLock)
            {
                string notificationId = notifierId;
                if (string.IsNullOrEmpty(notificationId))
                {
                    return;
                }

                if (string.Equals(notificationId, this.m_progressNotifierId, StringComparison.OrdinalIgnoreCase))
                {
                    tspProgressBar.Visible  = false;
                    m_progressNotifierId = null;
                }
            }
        }

        private void OnNotifyProgressChanged(ProgressData data)
        {
            lock (this.m_progressLock)
            {
                string notificationId = data.NotifierId;
                if (string.IsNullOrEmpty(notificationId))
                {
                    return;
                }

                // Updates from notifiers that do not own the bar are dropped; ids match ignoring
                // case.
                if (string.Equals(notificationId, this.m_progressNotifierId, StringComparison.OrdinalIgnoreCase))
                {
                    int value = data.Value;
                    // Clamps into the bar's range so setting Value cannot throw: with Maximum 10,
                    // a value of 15 becomes 10 and a value below Minimum becomes Minimum.
                    if (value < tspProgressBar.Minimum)
                    {
                        value = tspProgressBar.Minimum;
                    }
                    else if (value > tspProgressBar.Maximum)
                    {
                        value = tspProgressBar.Maximum;
                    }

                    tspProgressBar.Value = value;
                    // Refresh repaints the bar immediately instead of waiting for the next paint
                    // message.
                    tspProgressBar.ProgressBar.Refresh();
                    tssStatus.Text      = data.Text ?? string.Empty;
                }
            }
        }

        /// <summary>
        /// Claims the bar for one notifier at a time: a start is ignored while another id owns it,
        /// or when the id is empty or the maximum is zero or negative, so the bar never shows with
        /// an unusable range.
        /// </summary>
        private void OnStartProgress(Tuple<string, int> data)
        {
                lock (this.m_progressLock)
                {
                    if (!string.IsNullOrEmpty(m_progressNotifierId))
                    {
                        // kann keine weitere ProgressNotifierId starten...
                        return;
                    }
                    string notificationId = data.Item1;
                    if (string.IsNullOrEmpty(notificationId))
                    {
                        return;
                    }

                    int maximum = data.Item2;
                    if (maximum <= 0)
                    {
                        return;
                    }
                    // Maximum is set before Value is reset to 0, so the new value is always inside
                    // the range.
                    m_progressNotifierId = notificationId;
                    tspProgressBar.Maximum = maximum;
                    tspProgressBar.Value   = 0;
                    tspProgressBar.Visible = true;
                    tspProgressBar.ProgressBar.Refresh();
                }
        }

        private void OnNotifyStatusTextChange(string message)
        {
            tssStatus.Text = message;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Forces the maximized state again after the base load, as the designer also requests
            // it.
            WindowState = FormWindowState.Maximized;

            // Brings the splash screen forward, if one is active, before the slower strip and
            // taskbar setup runs.
            if (SplashScreenManager.Default != null)
            {
                SplashScreenManager.Default.SendCommand(SplashScreenCommand.BringToFront, "");
            }
            InitializeForm();
        }

        /// <summary>
        /// Closes every view in the document region, stopping at the first view whose CloseView
        /// returns false; that view and later ones stay open and false is returned.
        /// </summary>
        public static bool CloseAllOpenDocumentViews()
        {
            IViewService viewService = Dependency.Resolve<IViewService>();
            IRegionManager regionManager = Dependency.Resolve<IRegionManager>();
            IRegion region = regionManager.Regions[MainRegionNames.DocumentRegion];
            // The views are copied into a list first because closing a view removes it from
            // region.Views during the loop.
            List<IView> views = region.Views.ToList();
            foreach (IView view in views)
            {
                if (viewService.CloseView(view, false) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs the normal Close path with the flag set so InternalClose performs the full shutdown
        /// itself; the return value is true only if OnFormClosed ran, meaning nothing cancelled the
        /// close.
        /// </summary>
        bool IMainWindow.Close()
        {
            m_isIMainWindowClosing = true;
            Close();
            m_isIMainWindowClosing = false;
            return m_isClosed;
        }

        public void SetStatusText(string meldung)
        {
            tssStatus.Text = meldung;
        }

        /// <summary>
        /// A cancel already set by the base handler or its subscribers is respected; otherwise
        /// InternalClose decides whether the form may close.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel)
            {
                return;
            }

            e.Cancel = !InternalClose();
        }

        /// <summary>
        /// A close not started through IMainWindow.Close is handed to the shell's ExitApplication
        /// and its result decides this close; a programmatic close raises WindowClosing, then
        /// closes document views, then alert forms, and any refusal returns false so the close is
        /// cancelled.
        /// </summary>
        private bool InternalClose()
        {
            if (!m_isIMainWindowClosing)
            {
                return m_shell.ExitApplication();
            }

            CancelEventArgs cancelEventArgs = new CancelEventArgs();
            OnWindowClosing(cancelEventArgs);
            if (cancelEventArgs.Cancel)
            {
                return false;
            }

            if (CloseAllOpenDocumentViews() == false)
            {
                return false;
            }

            CloseAllAlertForms();
            return true;
        }

        private void CloseAllAlertForms()
        {
            lock (m_alertControlLock)
            {
                //! wir brauchen die Liste zwischenspeichern, da diese Liste im AlertForm-ClosingEvent verändert wird  
                List<AlertForm> alertFormList = new List<AlertForm>(alertControl.AlertFormList);

                foreach (AlertForm form in alertFormList)
                {
                    if (form.IsDisposed == false)
                    {
                        form.Close();
                    }
                }

                // Cleared after the loop so no stale entries remain even for forms that were
                // already disposed and raised no closing event.
                m_activeAlertFormsDictionary.Clear();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Set before listeners run, so IMainWindow.Close can read it right after Close
            // returns.
            m_isClosed = true;
            base.OnFormClosed(e);

            OnWindowClosed();
        }

        private void OnWindowClosing(CancelEventArgs cancelEventArgs)
        {
            WindowClosing?.Invoke(this, cancelEventArgs);
        }

        private void OnWindowClosed()
        {
            WindowClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// F5 clears the basic cache before normal key handling continues.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyData == Keys.F5)
            {
                DataClasses.Global.ts_evt.BasicCache.Clear();
            }
            base.OnKeyDown(e);
        }

        #region Implementation of IApplicationWindow

        public event EventHandler WindowShown;

        public event CancelEventHandler WindowClosing;

        public event EventHandler WindowClosed;

        public string Title
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Application.Run starts the message loop with this form as main window and blocks until
        /// the form closes.
        /// </summary>
        void IMainWindow.Show()
        {
            System.Windows.Forms.Application.Run(this);
        }

        #endregion

        /// <summary>
        /// Fires every 5000 ms while enabled and shows the process handle count plus USER and GDI
        /// object counts; the Process object is disposed each tick.
        /// </summary>
        private void handleCounterTimer_Tick(object sender, EventArgs e)
        {
            using (Process currentProcess = Process.GetCurrentProcess())
            {
                int gdiCount = GetGuiResources(currentProcess.Handle, 0); // Get GDI Handles
                int userCount = GetGuiResources(currentProcess.Handle, 1); // Get USER Handles

                tssHandleCounter.Text = $"H: {currentProcess.HandleCount} UO: {userCount} GDI: {gdiCount}";
            }
        }

        public enum SplashScreenCommand
        {
            BringToFront
        }

        /// <summary>
        /// The getter reads the timer's state; the setter switches the timer and the label
        /// visibility together so the label never shows stale counts while the timer is stopped.
        /// </summary>
        public bool HandleCounterEnabled
        {
            get { return handleCounterTimer.Enabled; }
            set { tssHandleCounter.Available = handleCounterTimer.Enabled = value; }
        }

        /// <summary>
        /// Shows one toast per id: an open toast with the same id is closed and disposed first,
        /// then the shared button list of the alert control is rebuilt for this notification,
        /// ending with a close button.
        /// </summary>
        private void OnDisplayToastNotificationEvent(IToastNotificationData data)
        {
            lock (this.m_alertControlLock)
            {
                lock (m_activeAlertFormsDictionaryLock)
                {
                    if (this.m_activeAlertFormsDictionary.TryGetValue(data.Id, out AlertFormCore value))
                    {
                        value.Close();
                        value.Dispose();
                    }
                }

                // The alert control's buttons are shared by every form it shows, so they are
                // cleared before adding this notification's configured buttons.
                alertControl.Buttons.Clear();
                foreach (ToastNotificationButtonConfiguration buttonConfiguration in data.GetButtonConfigurations())
                {
                    var button = new AlertButton
                    {
                        Name  = buttonConfiguration.Name,
                        Image = buttonConfiguration.Image,
                        Hint  = buttonConfiguration.ToolTip
                    };
                    alertControl.Buttons.Add(button);
                }

                AlertButton closeButton = new AlertButton
                {
                    Name  = "closeNotification",
                    Image = ImageResources.CloseWindow_16x16,
                    Hint  = Resources.MainForm_AlertButton_CloseNotification
                };
                alertControl.Buttons.Add(closeButton);

                // The notification data is passed as the tag, which the click, load and closing
                // handlers read back to reach the notification and its id.
                this.alertControl.Show(this, data.Caption, data.Message, null, data.Image, data);
            }
        }

        private void AlertControl_ButtonClick(object sender, AlertButtonClickEventArgs e)
        {
            IToastNotificationData data = (IToastNotificationData)e.Info.Tag;
            // The close button always closes the toast; any other button closes it only when the
            // notification's ToastNotificationButtonClicked returns true.
            if ((e.ButtonName != "closeNotification") && (data.ToastNotificationButtonClicked(e.ButtonName) == false))
            {
                return;
            }
            e.AlertForm.Close();
            e.AlertForm.Dispose();
        }

        private void AlertControl_AlertClick(object sender, AlertClickEventArgs e)
        {
            var data = (IToastNotificationData)e.Info.Tag;
            data.ToastNotificationClicked();
        }

        /// <summary>
        /// Enlarges each toast by a factor of 1.33, so a 300 by 100 form becomes 399 by 133, pins
        /// it so it stays open past the automatic delay, and registers it under its notification
        /// id.
        /// </summary>
        private void AlertControl_FormLoad(object sender, AlertFormLoadEventArgs e)
        {
            double scaleFactor = 1.33;
            int width  = (int)(e.AlertForm.Size.Width  * scaleFactor);
            int height = (int)(e.AlertForm.Size.Height * scaleFactor);
            e.AlertForm.Size = new Size(width, height);
            e.AlertForm.Buttons.PinButton.SetDown(true);
            e.AlertForm.LayoutChanged();

            var data = (IToastNotificationData)e.AlertForm.AlertInfo.Tag;
            lock (m_activeAlertFormsDictionaryLock)
            {
                this.m_activeAlertFormsDictionary.Add(data.Id, e.AlertForm);
            }
        }

        private void alertControl_FormClosing(object sender, AlertFormClosingEventArgs e)
        {
            var data = (IToastNotificationData)e.AlertForm.AlertInfo.Tag;
            lock (m_activeAlertFormsDictionaryLock)
            {
                this.m_activeAlertFormsDictionary.Remove(data.Id);
            }
        }

        /// <summary>
        /// Only a right click opens the context menu; the mouse position is relative to the label,
        /// so it is shifted by the label's bounds within the strip before conversion to screen
        /// coordinates, for example a click at 5,3 on a label at 600,2 becomes 605,5 on the strip.
        /// </summary>
        private void tssLogin_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Point location = e.Location;
                location.Offset(tssLogin.Bounds.Location);
                cmsStatusLabel.Show(statusStrip.PointToScreen(location));
            }
        }

        private void tsmiCopyServerName_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText rejects null or empty text, so this relies on the current
            // connection having a host name.
            Clipboard.SetText(DataClasses.Global.ts_evt.aktConnection.HostName);
        }

        private void tsmiCopyDatabaseName_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(DataClasses.Global.ts_evt.aktConnection.DBName);
        }
    }
}
