/*
 * Drives the shell end to end. It starts the program past its licence step and stores a window
 * title and an auto-start command in the database settings. It registers a view with its show
 * command and its menu and toolbar actions, a separator, and a view whose type cannot load, then
 * shows the main window. All checks run inside the MainWindowShown handler, because the asserts
 * after ShowMainWindow expect it to return only once the window is closed. A second shell,
 * resolved after another start, then exits the application from the same event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core;
using Jalbeno.Core.ActionConfigurations;
using Jalbeno.Core.Actions;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Events;
using Jalbeno.Core.Forms;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Notifications;
using Jalbeno.Core.Regions;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Composite.Events;
using Jalbeno.Framework.Composite.Regions;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// The shell and the main window behind the licence check, under Xvfb.
    /// </summary>
    public class ShellTests
    {
        /// <summary>
        /// Minimal view for the test.probe registration: its assembly-qualified type name lets the
        /// registry create it, and its fixed Text gives it a caption.
        /// </summary>
        public class ProbeView : ViewBase
        {
            public ProbeView() { Text = "Probe view"; }
        }

        /// <summary>
        /// Reads a private instance field of the control through reflection, so tests can reach
        /// designer-created controls that the form does not expose; the "as" cast yields null when
        /// the field holds another type.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : class
        {
            return parent.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(parent) as T;
        }

        /// <summary>
        /// Runs the message loop 20 times with 10 ms pauses, about 200 ms plus processing, so
        /// posted work such as the auto-start command, layout and the alert animation is done
        /// before the asserts.
        /// </summary>
        private static void Pump()
        {
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        [Fact]
        public void MainWindow_BuildsItsMenusFromTheActionsAndRunsTheirCommands()
        {
            BehindLicence.Start();
            // The title setting feeds the caption checked in CheckMainWindow, and the auto-start
            // command opens the probe view at start, so the document region already holds one view
            // before any click.
            ts_DataSetting_C.SetGlobalSetting("DBSetting", "MainTitel", "Probe");
            ts_DataSetting_C.SetUserSetting("Application", "AutoStartCommands", "test.showprobe");
            var registrar = Dependency.Resolve<IRegistrar>();
            registrar.RegisterAction(new OutputActionConfiguration());
            // SingleInstance is why the later menu click leaves the region at one view instead of
            // adding a second.
            registrar.RegisterView(new ViewConfiguration { Id = "test.probe", ImplementingType = typeof(ProbeView).AssemblyQualifiedName, SingleInstance = true })
                     .WithCommand(new ShowViewCommandConfiguration { Id = "test.showprobe" })
                     .AsAction(new OutputChildActionConfiguration { Id = "mainmenu.output.probe", LabelId = "probe_label", OrderIndex = 2 })
                     .AsAction(new MainToolbarActionConfiguration { Id = "maintoolbar.probe", LabelId = "probe_label", OrderIndex = 1 });
            // Order indices 2, 3 and 4 put probe, separator and absent in that order in the Output
            // menu; the separator has no label, so its text is the empty middle entry checked
            // later.
            registrar.RegisterAction(new OutputChildActionConfiguration { Id = "mainmenu.output.sep", OrderIndex = 3, Style = ActionStyle.Separator });
            // The implementing type names an assembly the test expects not to load, so clicking
            // this action must throw TypeLoadException.
            registrar.RegisterView(new ViewConfiguration { Id = "test.absent", ImplementingType = "Jalbeno.Absent.View, TS_Absent" })
                     .WithCommand(new ShowViewCommandConfiguration { Id = "test.showabsent" })
                     .AsAction(new OutputChildActionConfiguration { Id = "mainmenu.output.absent", LabelId = "absent_label", OrderIndex = 4 });

            var shell = Dependency.Resolve<IShell>();
            // An exception from inside the handler is kept here and asserted after ShowMainWindow
            // returns, so a failed check still fails the test while the window is still closed.
            Exception failure = null;
            shell.MainWindowShown += (sender, e) =>
            {
                try
                {
                    CheckMainWindow(shell, (MainForm)shell.MainWindow);
                }
                catch (Exception exception)
                {
                    failure = exception;
                }
                shell.CloseMainWindow();
            };
            try
            {
                shell.ShowMainWindow();
                Assert.Null(failure);
                // After closing, the shell drops its window reference but does not count as
                // exiting; only the ExitApplication call below is expected to set
                // IsApplicationExiting.
                Assert.Null(shell.MainWindow);
                Assert.False(shell.IsApplicationExiting);

                // A second start gives the container a fresh shell for the exit path.
                BehindLicence.Start();
                var next = Dependency.Resolve<IShell>();
                next.MainWindowShown += (sender, e) => next.ExitApplication();
                next.ShowMainWindow();
                Assert.True(next.IsApplicationExiting);
            }
            finally
            {
                // Both settings are written back as null in finally, whether or not the checks
                // passed.
                ts_DataSetting_C.SetUserSetting<string>("Application", "AutoStartCommands", null);
                ts_DataSetting_C.SetGlobalSetting<string>("DBSetting", "MainTitel", null);
            }
        }

        /// <summary>
        /// Asserts on the live form in a fixed order: caption, the view opened by the auto-start
        /// command, menu layout, command clicks, the status, progress, info-bar and toast events,
        /// and finally ReLoadMainWindow.
        /// </summary>
        private static void CheckMainWindow(IShell shell, MainForm form)
        {
            Pump();
            // The stored title "Probe" is expected in parentheses after the product name and
            // version.
            Assert.Equal("jalbeno v4 (Probe)", form.Text);

            var region = Dependency.Resolve<IRegionManager>().Regions[MainRegionNames.DocumentRegion];
            Assert.IsType<ProbeView>(region.Views.Single());

            var container = Find<ToolStripContainer>(form, "toolStripContainer");
            var menu = container.TopToolStripPanel.Controls.OfType<MenuStrip>().Single();
            // A bottom edge between 1 and the panel height means the menu was laid out inside the
            // top panel.
            Assert.InRange(menu.Bottom, 1, container.TopToolStripPanel.Height);
            var output = (ToolStripMenuItem)menu.Items["mainmenu.output"];
            Assert.Equal("Output", output.Text);
            // Item texts in menu order: the probe label, the separator's empty text and the absent
            // label.
            Assert.Equal(new[] { "probe_label", "", "absent_label" }, output.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            // Exactly one tool strip besides the menu, the main toolbar that holds
            // maintoolbar.probe.
            Assert.Single(container.TopToolStripPanel.Controls.OfType<ToolStrip>().Where(t => !(t is MenuStrip)));

            output.DropDownItems["mainmenu.output.probe"].PerformClick();
            Assert.Single(region.Views);
            // The load failure of the absent view's type surfaces from PerformClick itself.
            Assert.Throws<TypeLoadException>(() => output.DropDownItems["mainmenu.output.absent"].PerformClick());

            var events = Dependency.Resolve<IEventAggregator>();
            events.GetEvent<NotifyStatusTextChangeEvent>().Publish("working");
            events.GetEvent<StartProgressEvent>().Publish(Tuple.Create("job", 10));
            // The bar is expected at 10, the number given with StartProgressEvent, not the 80 of
            // this change, while the status label takes the change's text.
            events.GetEvent<NotifyProgressChangedEvent>().Publish(new ProgressData { NotifierId = "JOB", Value = 80, Text = "half" });
            var bar = Find<ToolStripProgressBar>(form, "tspProgressBar");
            Assert.Equal(10, bar.Value);
            Assert.Equal("half", Find<ToolStripStatusLabel>(form, "tssStatus").Text);
            events.GetEvent<EndProgressEvent>().Publish("job");
            Assert.False(bar.Visible);
            events.GetEvent<DisplayInfoBarEvent>().Publish(new InfoBarData("info"));
            Assert.Single(Find<InfoBarControl>(form, "infoBarControl").Controls.Cast<Control>());
            events.GetEvent<DisplayToastNotificationEvent>().Publish(new ToastNotificationData { Id = "t", Caption = "c", Message = "m" });
            Pump();
            // AlertFormList counts the toasts on screen; the Pump before it gives the alert time
            // to appear.
            Assert.Single(Find<DevExpress.XtraBars.Alerter.AlertControl>(form, "alertControl").AlertFormList);

            shell.ReLoadMainWindow();
            // Reloading empties the region and rebuilds the menus; a single MenuStrip afterwards
            // shows the old menu was replaced rather than stacked.
            Assert.Empty(region.Views);
            Assert.Single(container.TopToolStripPanel.Controls.OfType<MenuStrip>());
        }
    }
}
