using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Contact.Forms.Filter;
using Jalbeno.Contact.Forms.Pages;
using Jalbeno.Core;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Views;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Modularity;
using Jalbeno.Core.Regions;
using Jalbeno.Core.Services.Common;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Regions;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;
using Jalbeno.Kontakt;
using Jalbeno.Kontakt.Services;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// The modules of TS_Contact.Forms behind the licence check.
    /// </summary>
    public class ContactFormsTests
    {
        private class RecordingMessageService : IMessageService
        {
            public readonly List<string> Messages = new List<string>();
            public void ShowInformation(string message) => Messages.Add(message);
            public void ShowWarning(string message) => Messages.Add(message);
            public void ShowError(string message) => Messages.Add(message);
            public void ShowError(string message, string caption) => Messages.Add(message);
            public MessageServiceResult AskYesNoQuestion(string question) => MessageServiceResult.No;
            public void ShowWarningTopMost(string message) => Messages.Add(message);
            public MessageServiceResult AskYesNoWarning(string question) => MessageServiceResult.No;
            public MessageServiceResult AskYesNoQuestionTopMost(string question, string caption) => MessageServiceResult.No;
            public void ShowInformation(string message, string caption) => Messages.Add(message);
            public void ShowError(string message, System.Exception error) => Messages.Add(message);
            public MessageServiceResult AskYesNoQuestion(string question, string caption) => MessageServiceResult.No;
            public MessageServiceResult AskYesNoCancelQuestion(string question) => MessageServiceResult.Cancel;
            public bool AskConfirmationQuestion(string question, string caption, string confirmation) => false;
            public MessageServiceResult AskYesNoCancelQuestion(string question, string caption) => MessageServiceResult.Cancel;
        }

        private static RecordingMessageService Start()
        {
            BehindLicence.Start();
            ts_evt.InitializeModules(new[] { JalbenoProduct.Contact, JalbenoProduct.Dispo, JalbenoProduct.Disposition });
            // After the modules, so the services they hand on (the remote daily schedule's) keep the program's own.
            var messages = new RecordingMessageService();
            Dependency.Resolve<IUnityContainer>().RegisterInstance<IMessageService>(messages, new ContainerControlledLifetimeManager());
            return messages;
        }

        /// <summary>
        /// Shows the main window, clicks the entry of the Output menu and hands the view it opened to check.
        /// </summary>
        private static void ClickOutputMenu(string actionId, Action<IView> check)
        {
            var shell = Dependency.Resolve<IShell>();
            Exception failure = null;
            shell.MainWindowShown += (sender, e) =>
            {
                try
                {
                    var container = (ToolStripContainer)shell.MainWindow.GetType().GetField("toolStripContainer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(shell.MainWindow);
                    var menu = container.TopToolStripPanel.Controls.OfType<MenuStrip>().Single();
                    var output = (ToolStripMenuItem)menu.Items["mainmenu.output"];
                    output.DropDownItems[actionId].PerformClick();
                    check(Dependency.Resolve<IRegionManager>().Regions[MainRegionNames.DocumentRegion].Views.Last());
                }
                catch (Exception exception)
                {
                    failure = exception;
                }
                shell.CloseMainWindow();
            };
            shell.ShowMainWindow();
            Assert.Null(failure);
        }

        [Fact]
        public void Modules_LoadAndRegisterTheirEntries()
        {
            Start();
            var failed = Dependency.Resolve<IModuleManager>().FailedModules;
            Assert.DoesNotContain(failed.Keys, k => k.Contains("Contact") || k.Contains("Artistic") || k.Contains("Disposition"));
            var actions = Dependency.Resolve<IActionService>();
            Assert.Contains(actions.GetChildren("mainmenu.output"), a => a.Id == "mainmenu.output.showaddresslistview");
            Assert.Contains(actions.GetChildren("mainmenu.output"), a => a.Id == "mainmenu.output.showartisticreportview");
            Assert.Equal("Address list", Dependency.Resolve<Core.Services.IResourceService>().GetString("mainmenu_output_showaddresslistview"));
            Assert.NotNull(Dependency.Resolve<Perso.Rapport.RapportManager>());
        }

        [Fact]
        public void AddressList_BuildsThePersonsAndWritesWordExcelAndPdf()
        {
            var messages = Start();
            var db = ts_evt.aktConnection;
            db.ExecuteNonQuery("delete from ts_cast; delete from ts_basiccast; delete from ts_castrepertoire; delete from persons; delete from addressplan");
            new ts_DataPerson { Name = "Berger", FirstName = "Anna", City = "Wien" }.Save();
            new ts_DataPerson { Name = "Adler", FirstName = "Max", City = "Linz" }.Save();
            var plan = new ts_DataAddressPlan { Name = "Phone list", Columns = "Name, FirstName, City" };
            plan.Save();

            ClickOutputMenu("mainmenu.output.showaddresslistview", shown =>
            {
            var view = (TsDocumentPreviewView)shown;
            var settings = (Kontakt.Addressplan.ctrlAddressPlan)view.Report.SettingsControl;
            settings.LoadUserSettings();
            Assert.Empty(view.CreateDocument().Elements);

            settings.Plan = plan;
            var table = view.CreateDocument().Elements.OfType<TableElement>().Single();
            Assert.Equal(new[] { "Name", "FirstName", "City" }, table.Rows[0].Cells.Select(c => c.DisplayText));
            Assert.Equal(new[] { "Adler", "Berger" }, table.Rows.Skip(1).Select(r => r.Cells[0].DisplayText));

            var dir = Path.Combine(Path.GetTempPath(), "jalbeno-addresslist");
            Directory.CreateDirectory(dir);
            var docx = view.SaveDocument(Path.Combine(dir, "list"), ts_FileTools.FileFormat.Word);
            using (var zip = ZipFile.OpenRead(docx))
            using (var reader = new StreamReader(zip.GetEntry("word/document.xml").Open()))
            {
                Assert.Contains("Berger", reader.ReadToEnd());
            }
            var xlsx = view.SaveDocument(Path.Combine(dir, "list"), ts_FileTools.FileFormat.Xlsx);
            using (var zip = ZipFile.OpenRead(xlsx))
            {
                Assert.Contains(zip.Entries, e => e.FullName.StartsWith("xl/worksheets/"));
            }
            var pdf = File.ReadAllText(view.SaveDocument(Path.Combine(dir, "list"), ts_FileTools.FileFormat.PDF));
            Assert.StartsWith("%PDF-1.4", pdf);
            Assert.Contains("(Adler", pdf);
            });
            Assert.Empty(messages.Messages);
        }

        [Fact]
        public void ArtisticReport_OpensTheReportTypeGivenAndReportsOneThatIsMissing()
        {
            var messages = Start();
            var reportType = typeof(Chor.Forms.CollectiveDutyReport).FullName;
            ClickOutputMenu("mainmenu.output.showartisticreportview", shown =>
            {
                var selection = (TSDocumentArtisticReportSelection)((TsDocumentPreviewView)shown).Report;
                Assert.Contains(reportType, selection.ReportTypes);
                Assert.Null(selection.SelectedReport);
                ((TsDocumentPreviewView)shown).Configure(new Dictionary<string, object> { { "reporttype", reportType } });
                Assert.IsType<Chor.Forms.CollectiveDutyReport>(selection.SelectedReport);
                Assert.Null(((TsDocumentPreviewView)shown).CreateDocument());
            });
            Assert.Contains(reportType, messages.Messages.Single());
        }

        [Fact]
        public void ContactSettingsPage_SavesAndLoadsTheGlobalSettings()
        {
            Start();
            var page = new ContactSettingsPage(Dependency.Resolve<ISettingsService>());
            page.LoadSettings();
            var check = (CheckBox)page.Controls.Find("chkWriteProtectAddressOfContactsWithPersonnelNumber", true).Single();
            check.Checked = true;
            ((TextBox)page.Controls.Find("txtNameDelimiter", true).Single()).Text = "/";
            page.SaveSettings();

            var settings = Dependency.Resolve<ISettingsService>().GetGlobalSettingOrNew<ContactApplicationSettings>();
            Assert.True(settings.WriteProtectAddressOfContactsWithPersonnelNumber);
            Assert.Equal("/", settings.SearchNameSetting.NameDelimiter);
        }

        [Fact]
        public void PersonExtraInformationFilter_TurnsTheRowsIntoItsSql()
        {
            Start();
            var db = ts_evt.aktConnection;
            db.ExecuteNonQuery("delete from ts_cast; delete from ts_basiccast; delete from ts_castrepertoire; delete from persons; delete from personadditionaldatatype");
            var type = new ts_DataPersonAdditionalDataType { Name = "Height", Typ = ts_DataPersonAdditionalDataType.ZusatzdatenTyp.Zahl };
            type.Save();
            var tall = new ts_DataPerson { Name = "Tall" };
            tall.Save();
            new ts_DataPerson { Name = "Small" }.Save();
            db.ExecuteNonQuery("insert into personadditionaldata (personid, personadditionaldatatypeid, zdint) values (@p0, @p1, 190)", tall.PersonId, type.PersonAdditionalDataTypeId);
            ts_evt.DataCache.Clear();

            var control = new PersonExtraInformationFilterControl(Dependency.Resolve<IMessageService>());
            var form = new Form();
            form.Controls.Add(control);
            form.Show();
            control.LoadData();
            var grid = (DataGridView)control.Controls[0];
            grid.Rows.Add();
            grid.Rows[0].Cells[0].Value = type;
            grid.Rows[0].Cells[2].Value = ">";
            grid.Rows[0].Cells[3].Value = 180;
            Assert.True(control.HasCondition);

            var sql = (string)typeof(PersonExtraInformationFilterControl).GetMethod("GetExtraInfoSqlString", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, null);
            var filter = new PersonFilter();
            filter.Conditions.Add(sql);
            Assert.Equal(new[] { "Tall" }, filter.LoadPersons(db).Select(p => p.Name));
            form.Close();
        }

        [Fact]
        public void QualificationFilter_HasAConditionOnlyWhileAQualificationIsChecked()
        {
            Start();
            ts_evt.aktConnection.ExecuteNonQuery("delete from qualification");
            new ts_DataQualification { Name = "Driving licence", Module = ts_Module.Kontakt }.Save();
            new ts_DataQualification { Name = "Stage rigging", Module = ts_Module.Dispo }.Save();
            var control = new QualificationFilterControl();
            Assert.False(control.HasCondition);
            control.LoadData();
            var tree = ((Core.Controls.Filter.ctrlQualificationTreeView)control.Controls[0]).Tree;
            Assert.Equal(new[] { "Driving licence" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.False(control.HasCondition);
            tree.Nodes[0].Checked = true;
            Assert.True(control.HasCondition);
            control.ResetFilter();
            Assert.False(control.HasCondition);
        }

        [Fact]
        public void AddressService_AsksTheServerTheSettingNamesAndGivesNullWhenItIsDown()
        {
            Start();
            var service = Dependency.Resolve<IAddressService>();
            ts_DataSetting_C.SetGlobalSetting("DBSetting", "ToolsServiceUrl", "http://127.0.0.1:8733");
            try
            {
                Assert.Null(service.GetCities("10115"));
                var data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "addresses.txt");
                var host = AddressServiceStub.AddressServiceHost.Start("http://127.0.0.1:8733", data);
                try
                {
                    Assert.Equal(new[] { "Berlin" }, service.GetCities("10115"));
                    Assert.Equal(new[] { "Chausseestraße", "Invalidenstraße", "Torstraße" }, service.GetStreets("10115"));
                }
                finally
                {
                    host.Close();
                }
            }
            finally
            {
                ts_DataSetting_C.SetGlobalSetting<string>("DBSetting", "ToolsServiceUrl", null);
            }
        }
    }
}
