/*
 * Tests order export and import, both as console jobs run through JobLog and through the classes
 * behind those jobs. Export profiles write the orders of one approval status to a delimited file
 * and move them to another status. Imports read a delimited file, match orders by number and add
 * payments. Start resets the order tables and the data cache and saves two approval statuses into
 * static fields the tests share. It can also grant the current user write rights, then initializes
 * the order product's modules; tests that save data call it first. The dialog tests drive real
 * forms and use a timer to answer the modal dialogs those forms open.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.Import;
using Jalbeno.Core.Services;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;
using Jalbeno.Order;
using Jalbeno.Order.Export;
using Jalbeno.Order.Forms;
using Jalbeno.Order.Forms.Import;
using Jalbeno.Order.Import;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// Orders behind the licence check: the export and import console jobs and the rules they rest on.
    /// </summary>
    public class OrderTests : System.IDisposable
    {
        /// <summary>
        /// Written by Start and read by the tests and by the static helpers Cached and
        /// AnswerDialogs. They hold the statuses saved by the latest Start only.
        /// </summary>
        private static ts_DataOrderApprovalStatus s_approved, s_exported;
        /// <summary>
        /// Runs console jobs and collects their log lines. It is disposed with the test class
        /// instance.
        /// </summary>
        private readonly JobLog m_jobs = new JobLog();

        public void Dispose()
        {
            m_jobs.Dispose();
        }

        private void Start(bool canWriteOrders = true)
        {
            BehindLicence.Start();
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // Deletes the rows these tests write, keeping plan layouts whose planart is 0. The
            // data cache is then cleared so that no row from an earlier test is served from
            // memory.
            ts_evt.aktConnection.ExecuteNonQuery("delete from ts_order; delete from ts_planlayout where planart <> 0; delete from ts_usergroup; delete from ts_orderapprovalstatus; delete from ts_orderpaymentstatustype");
            ts_evt.DataCache.Clear();
            s_approved = new ts_DataOrderApprovalStatus { Name = "approved" };
            s_approved.Save();
            s_exported = new ts_DataOrderApprovalStatus { Name = "exported" };
            s_exported.Save();
            // Without this grant the user has no write right on orders. The import and security
            // policy tests rely on that to check refusal.
            if (canWriteOrders)
            {
                var group = new ts_DataOwnerGroup { Name = "orders" };
                group.Save();
                // Write rights on orders and on plan layouts, both through one owner group. The
                // export profiles these tests save are plan layouts.
                new ts_DataUserGroup { UserId = ts_evt.Security.User.Id, OwnerGroupId = group.OwnerGroupId, PermissionArea = ts_DataPermission.ts_PermissionArea.Order, HasWriteRight = true }.Save();
                new ts_DataUserGroup { UserId = ts_evt.Security.User.Id, OwnerGroupId = group.OwnerGroupId, PermissionArea = ts_DataPermission.ts_PermissionArea.PlanLayoutArt, HasWriteRight = true }.Save();
            }
            // Only the order product is passed; the shared module test expects Order.Shared to
            // load from it.
            ts_evt.InitializeModules(new[] { JalbenoProduct.JalbenoOrder_Product });
        }

        private static ts_DataOrder NewOrder(string number, ts_DataOrderApprovalStatus status, string subject = null, double amount = 0, double payed = 0)
        {
            var order = new ts_DataOrder { OrderNumber = number, Subject = subject, Amount = amount, PayedAmount = payed, OrderApprovalStatusId = status.OrderApprovalStatusId };
            order.Save();
            return order;
        }

        /// <summary>
        /// Reads the row back by id, so assertions see what the jobs stored rather than the object
        /// in memory.
        /// </summary>
        private static ts_DataOrder Reload(ts_DataOrder order) => ts_DataObject.Load<ts_DataOrder>(null, "orderid = @p0", order.OrderId).Single();

        [Fact]
        public void OrderExportJob_WritesTheProfileOrdersDelimitedAndSetsThemToTheNewStatus()
        {
            Start();
            var file = Path.Combine(TestDatabase.NewFolder(), "orders.csv");
            var profile = new ts_DataOrderExportPlan { Name = "Accounting" };
            profile.PlanColumns.Add(new PlanColumn { FieldName = "OrderNumber" });
            profile.PlanColumns.Add(new PlanColumn { FieldName = "Subject" });
            profile.PlanColumns.Add(new PlanColumn { FieldName = "Amount" });
            // Separators are given as escape text: RowSeparator is a backslash followed by n, and
            // the expected file shows it turned into a real line feed.
            profile.PlanSettings = new OrderExportPlanSettings { OutputPath = file, ColumnSeparator = ";", RowSeparator = @"\n", ValueDelimiter = "\"", OldOrderStatus = s_approved, NewOrderStatus = s_exported };
            profile.Save();
            var first = NewOrder("A-1", s_approved, "paper; pens", 12.5);
            var second = NewOrder("A-2", s_approved, "say \"hi\"", 3);
            var other = NewOrder("A-3", s_exported, "done", 7);

            // The short switch --oe with the lower-case name accounting runs the profile named
            // Accounting, as the written file shows.
            m_jobs.RunJobs("--oe", "accounting");
            // Names a profile that does not exist. The job is expected to log that it was not
            // found.
            var log = m_jobs.RunJobs("--orderexport=Missing");

            // Trace: the subject holding the column separator is wrapped in quotes. The subject
            // holding quotes is wrapped, with each inner quote doubled. The plain values A-1 and
            // 12.5 stay bare. A-3 is absent because its status is not the profile's old status.
            Assert.Equal("A-1;\"paper; pens\";12.5\nA-2;\"say \"\"hi\"\"\";3\n", File.ReadAllText(file));
            // All three orders end up exported: the two that were written were moved, and A-3
            // already had that status.
            Assert.All(new[] { first, second, other }, o => Assert.Equal(s_exported.OrderApprovalStatusId, Reload(o).OrderApprovalStatusId));
            Assert.Contains(log, l => l.Contains("\"Missing\" was not found"));
        }

        [Fact]
        public void OrderExport_AlwaysDelimitQuotesEveryValueAndEscapedSeparatorsAreUnescaped()
        {
            var profile = new ts_DataOrderExportPlan();
            profile.PlanColumns.Add(new PlanColumn { FieldName = "OrderNumber" });
            profile.PlanColumns.Add(new PlanColumn { FieldName = "PayedAmount" });
            // AlwaysDelimit wraps every value, even plain ones. The escape texts \t and \r\n come
            // out as a tab and CR LF.
            profile.PlanSettings = new OrderExportPlanSettings { ColumnSeparator = @"\t", RowSeparator = @"\r\n", ValueDelimiter = "'", AlwaysDelimit = true };
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            var text = OrderExportPlanGenerator.GetText(profile, new[] { new ts_DataOrder { OrderNumber = "B-1", PayedAmount = 2 } });

            Assert.Equal("'B-1'\t'2'\r\n", text);
            // With an empty delimiter nothing is wrapped, even though AlwaysDelimit stays on.
            profile.PlanSettings.ValueDelimiter = "";
            Assert.Equal("B-1\t2\r\n", OrderExportPlanGenerator.GetText(profile, new[] { new ts_DataOrder { OrderNumber = "B-1", PayedAmount = 2 } }));
        }

        [Fact]
        public void OrderExport_WithoutAStatusToExportFailsAndChangesNothing()
        {
            Start();
            var order = NewOrder("C-1", s_approved);
            // The profile sets a new status but no old status to pick orders by.
            var profile = new ts_DataOrderExportPlan { PlanSettings = new OrderExportPlanSettings { OutputPath = Path.Combine(TestDatabase.NewFolder(), "x.csv"), NewOrderStatus = s_exported } };

            // RunExport returns false and gives the reason in message. The order keeps its
            // approved status.
            Assert.False(Dependency.Resolve<IOrderExportManager>().GetProvider(profile).RunExport(profile, out var message));

            Assert.Contains("no order status", message);
            Assert.Equal(s_approved.OrderApprovalStatusId, Reload(order).OrderApprovalStatusId);
        }

        private static void SaveImportSettings(string file)
        {
            // Columns are split on semicolons, and the first line of the file is a header row.
            var settings = new OrderDataImportSettings { FilePath = file, ColumnSeparator = ";", FirstRowIsHeader = true };
            settings.MappedFields.Add(new MappedField { ColumnIndex = 0, FieldId = "ORDER_NUMBER" });
            // The paid column is parsed with German number format, so 20,5 reads as 20.5. The
            // status column is matched against the export codes of the payment status types.
            settings.MappedFields.Add(new MappedField { ColumnIndex = 1, FieldId = "ORDER_PAYEDAMOUNT", Configuration = new NumberValueParameter { CultureName = "de-DE" } });
            settings.MappedFields.Add(new MappedField { ColumnIndex = 2, FieldId = "ORDER_PAYMENTSTATUS" });
            // Saved under the name Payments, which both the import job and LoadSettings look up.
            Dependency.Resolve<OrderDataImportController>().SaveSettings("Payments", settings);
        }

        [Fact]
        public void OrderDataImportJob_MatchesByNumberAddsPaidAmountsAndSetsThePaymentStatusByExportCode()
        {
            Start();
            var open = new ts_DataOrderPaymentStatusType { Name = "open", ExportCode = "OPEN" };
            open.Save();
            var paid = new ts_DataOrderPaymentStatusType { Name = "paid", ExportCode = "PAID" };
            paid.Save();
            var a17 = NewOrder("A-17", s_approved, payed: 100);
            a17.PaymentStatusTypeId = open.OrderPaymentStatusTypeId;
            a17.Save();
            var b2 = NewOrder("B-2", s_approved, payed: 5);
            var file = Path.Combine(TestDatabase.NewFolder(), "payments.csv");
            // Each line after the header tests one rule. " a-17 " matches A-17 despite the spaces
            // and the case, adds 20.5, and sets the status whose export code is PAID from "paid".
            // A-17 with 30 adds again, but the unknown code leaves the status unchanged. X-9 has
            // no order and is logged. B-2 with abc changes neither the amount nor the status.
            File.WriteAllLines(file, new[] { "number;paid;status", " a-17 ;20,5;paid", "A-17;30;UNKNOWN", "X-9;5;PAID", "B-2;abc;PAID" });
            SaveImportSettings(file);

            // Runs the import through the short switch, then runs it with a settings name that
            // does not exist, and joins both logs for the checks.
            var log = string.Join("\n", m_jobs.RunJobs("--oi", "Payments").Concat(m_jobs.RunJobs("--orderimport=Nothing")));

            var imported = Reload(a17);
            // 100 + 20.5 + 30 = 150.5, compared to six decimal places.
            Assert.Equal(150.5, imported.PayedAmount, 6);
            Assert.Equal(paid.OrderPaymentStatusTypeId, imported.PaymentStatusTypeId);
            Assert.Equal(5, Reload(b2).PayedAmount);
            Assert.Null(Reload(b2).PaymentStatusTypeId);
            Assert.Contains("Order X-9 not found", log);
            Assert.Contains("The import settings Nothing were not found", log);
        }

        [Fact]
        public void OrderDataImport_WithoutTheRightToWriteOrdersSavesNothing()
        {
            Start(canWriteOrders: false);
            var order = NewOrder("A-17", s_approved, payed: 100);
            var file = Path.Combine(TestDatabase.NewFolder(), "payments.csv");
            File.WriteAllLines(file, new[] { "number;paid;status", "A-17;20;" });
            SaveImportSettings(file);
            var controller = Dependency.Resolve<OrderDataImportController>();

            // Runs the import directly through the controller with the saved settings. Without
            // write rights it logs a refusal, and the paid amount stays at 100.
            var log = controller.RunImport(controller.LoadSettings("Payments"));

            Assert.Contains("You may not change orders.", log);
            Assert.Equal(100, Reload(order).PayedAmount);
        }
    
        [Fact]
        public void OrderSharedModule_LoadsForTheOrderProductAndRegistersServicesPagesAndTheManagementEntry()
        {
            Start();

            // Order.Shared must reach Initialized when only the order product is started.
            var module = Dependency.Resolve<Jalbeno.Core.Modularity.IModuleManager>().KnownModules.Single(m => m.ModuleName == "Order.Shared");
            Assert.Equal(Jalbeno.Framework.Composite.Modularity.ModuleState.Initialized, module.State);
            // Two resolutions give the same instance.
            Assert.Same(Dependency.Resolve<IOrderService>(), Dependency.Resolve<IOrderService>());
            Assert.NotNull(Dependency.Resolve<IOptionsPage>("OrderSettingsPage"));
            Assert.NotNull(Dependency.Resolve<IOrderListControl>("OrderListPage"));
            // Finds the menu entry under mainmenu.management by its id, then checks the command it
            // runs and its label text.
            var entry = Dependency.Resolve<IActionService>().GetChildren("mainmenu.management").Single(a => a.Id == "mainmenu.management.ShowOrderManagementView");
            Assert.Equal("jalbeno.order.ShowOrderManagementView", entry.CommandId);
            Assert.Equal("Orders", Dependency.Resolve<IResourceService>().GetString(entry.LabelId));
        }

        [Fact]
        public void OrderDataImportSecurityPolicy_FollowsTheRightToWriteOrders()
        {
            Start(canWriteOrders: false);
            // After a Start without the grant the policy denies access; after a Start with the
            // grant it allows it. A new policy is built after each Start.
            Assert.False(new OrderDataImportSecurityPolicy().HasAccess(null));
            Start();
            Assert.True(new OrderDataImportSecurityPolicy().HasAccess(null));
        }
    
        private class Answers : TestMessageService
        {
            /// <summary>
            /// Keeps the text after the first ": " of each recorded message.
            /// </summary>
            public List<string> Shown => Messages.Select(m => m.Substring(m.IndexOf(": ") + 2)).ToList();
        }

        private static ts_DataOrderApprovalStatus Cached(ts_DataOrderApprovalStatus status) =>
            ts_evt.BasicCache.GetData_C<ts_DataOrderApprovalStatus_C>(ts_BasicData.OrderApprovalStatus).Single(s => s.OrderApprovalStatusId == status.OrderApprovalStatusId);

        private static T Find<T>(System.Windows.Forms.Control parent, string name) where T : System.Windows.Forms.Control
        {
            var found = parent.Controls.Find(name, true);
            // Reports the control name when the search finds none or several.
            Assert.True(found.Length == 1, name);
            return (T)found[0];
        }

        /// <summary>
        /// Fills in the modal dialogs the export dialog opens, as a user would, while they are shown.
        /// </summary>
        private static void AnswerDialogs(System.Windows.Forms.Timer timer, string file, List<string> filePage)
        {
            // The export dialog opens modal dialogs, and these block the click that opened them.
            // So the timer, whose ticks still run while a modal dialog is shown, fills them in.
            timer.Tick += (sender, e) =>
            {
                // ToList copies the open forms first, because clicking OK closes a form and
                // changes Application.OpenForms during the loop.
                foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
                {
                    if (form is Jalbeno.Core.Forms.Export.CreateExportProfileDialog create)
                    {
                        Find<System.Windows.Forms.TextBox>(create, "txtName").Text = "Accounting";
                        // Takes the first owner group in the list and confirms the new profile's
                        // name.
                        Find<System.Windows.Forms.ComboBox>(create, "cboOwnerGroup").SelectedIndex = 0;
                        Find<System.Windows.Forms.Button>(create, "btnOk").PerformClick();
                    }
                    else if (form is Jalbeno.Dispo.Forms.ExportPlan.ExportPlanSettingsDialog settings)
                    {
                        var columns = Find<System.Windows.Forms.CheckedListBox>(settings, "lstColumns");
                        columns.SetItemChecked(columns.Items.IndexOf("OrderNumber"), true);
                        var tabs = Find<System.Windows.Forms.TabControl>(settings, "tabPages");
                        // The file page is selected and events are handled before its text boxes
                        // are read. Their current separator texts are recorded for the test.
                        tabs.SelectedTab = tabs.TabPages["OrderExportFileSettingsPage"];
                        System.Windows.Forms.Application.DoEvents();
                        filePage.Add(string.Join("|", new[] { "txtColumnSeperator", "txtRowSeperator", "txtValueDelimiter" }.Select(n => Find<System.Windows.Forms.TextBox>(settings, n).Text)));
                        var path = Find<System.Windows.Forms.TextBox>(settings, "txtOutputPath");
                        path.Focus();
                        path.Text = file;
                        tabs.SelectedTab = tabs.TabPages["OrderExportPlanSettingsPage"];
                        System.Windows.Forms.Application.DoEvents();
                        // The old and new order statuses are set as the cached status objects.
                        Find<DevExpress.XtraEditors.LookUpEdit>(settings, "cboOrderStatus").EditValue = Cached(s_approved);
                        Find<DevExpress.XtraEditors.LookUpEdit>(settings, "cboNewOrderStatus").EditValue = Cached(s_exported);
                        Find<System.Windows.Forms.Button>(settings, "btnOk").PerformClick();
                    }
                }
            };
        }

        [Fact]
        public void OrderExportDialog_CreatesEditsRunsAndDeletesAProfile()
        {
            Start();
            NewOrder("D-1", s_approved);
            var file = Path.Combine(TestDatabase.NewFolder(), "dialog.csv");
            var answers = new Answers();
            // The dialog is built outside design mode. The finally sets the flag back to true even
            // if an assertion fails.
            Jalbeno.Core.DesignUtilities.InDesignMode = false;
            try
            {
                // Ticks every 200 ms, so each modal dialog is answered soon after it opens.
                using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
                using (var dialog = new Jalbeno.Order.Forms.Export.OrderExportDialog(answers, Dependency.Resolve<IOrderExportManager>()))
                {
                    var filePage = new List<string>();
                    AnswerDialogs(timer, file, filePage);
                    timer.Start();
                    dialog.Show();
                    var definitions = Find<DevExpress.XtraEditors.LookUpEdit>(dialog, "cboDefinitions");
                    var buttons = definitions.Properties.Buttons;

                    // The New button leads to the create dialog and then the settings dialog. The
                    // timer fills both before PerformClick returns, so the profile can be checked
                    // right after.
                    definitions.PerformClick(buttons.Single(b => Equals(b.Tag, Jalbeno.Framework.Data.ButtonKind.New)));

                    var profile = (ts_DataOrderExportPlan)definitions.EditValue;
                    Assert.Equal("Accounting", profile.Name);
                    var saved = new ts_DataPlanLayout_C(null, new[] { ts_DataPlanLayout.PlanLayoutType.Export_Order }).Cast<ts_DataOrderExportPlan>().Single();
                    Assert.Equal(new[] { "OrderNumber" }, saved.PlanColumns.Select(c => c.FieldName));
                    // The file page showed semicolon, the escape text \r\n and a double quote
                    // before anything was changed.
                    Assert.Equal(new[] { @";|\r\n|""" }, filePage);
                    Assert.Equal(file, saved.PlanSettings.OutputPath);
                    Assert.Equal(s_exported.OrderApprovalStatusId, saved.PlanSettings.NewOrderStatusId);

                    Find<System.Windows.Forms.Button>(dialog, "btnRun").PerformClick();
                    // The run writes the one approved order followed by CR LF and shows the
                    // completion message last.
                    Assert.Equal("D-1\r\n", File.ReadAllText(file));
                    Assert.Equal("The export is complete.", answers.Shown.Last());

                    // Delete removes the saved profile, leaving no order export plan layout.
                    definitions.PerformClick(buttons.Single(b => Equals(b.Tag, Jalbeno.Framework.Data.ButtonKind.Delete)));
                    Assert.Empty(new ts_DataPlanLayout_C(null, new[] { ts_DataPlanLayout.PlanLayoutType.Export_Order }));
                }
            }
            finally
            {
                Jalbeno.Core.DesignUtilities.InDesignMode = true;
            }
        }
    
        [Fact]
        public void AddCostumePartsToOrder_GroupsThePartsByResourceAndReturnsTheSelectedOnes()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // The resources exist only in memory; their ids and types are set by hand.
            var costume = new ts_DataResource { ResourceId = 1, ResourceType = new ts_DataResourceType { Name = "Costume" }, Note = "red" };
            var hat = new ts_DataResource { ResourceId = 2, ResourceType = new ts_DataResourceType { Name = "Hat" } };
            var parts = new[]
            {
                new ts_DataResourceCreationPartList { Resource = costume, Description = "Silk", ReferenceNo = "S-1", Options = "3 m", Price = 12.5m },
                new ts_DataResourceCreationPartList { Resource = hat, Description = "Felt" },
                new ts_DataResourceCreationPartList { Resource = costume, Description = "Buttons", Price = 2m }
            };
            using (var dialog = new Jalbeno.Order.Forms.Commands.AddCostumePartsToOrder())
            {
                dialog.Show();
                dialog.SetPartList(parts);

                var list = Find<System.Windows.Forms.ListView>(dialog, "lvCast");
                // One group per resource, in the order the resources are first met. The costume's
                // header carries its note in brackets, and the hat has none.
                Assert.Equal(new[] { "Costume (red)", "Hat" }, list.Groups.Cast<System.Windows.Forms.ListViewGroup>().Select(g => g.Header));
                // First item: the description with reference number and options, and the price
                // with two decimals under invariant culture.
                Assert.Equal(new[] { "Silk (S-1 / 3 m)", "12.50" }, list.Items[0].SubItems.Cast<System.Windows.Forms.ListViewItem.ListViewSubItem>().Select(i => i.Text));
                // Items are added group by group, so the third item is the hat's Felt. It has no
                // price, so its price cell is empty.
                Assert.Equal("", list.Items[2].SubItems[1].Text);
                // The select-all handler is private, so it is called by reflection with a null
                // sender and null arguments.
                typeof(Jalbeno.Order.Forms.Commands.AddCostumePartsToOrder).GetMethod("lblSelectAll_LinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(dialog, new object[] { null, null });
                // All three parts come back selected, compared in description order.
                Assert.Equal(parts.OrderBy(p => p.Description), dialog.GetSelected().OrderBy(p => p.Description));
            }
        }
    }
}
