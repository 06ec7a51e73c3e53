/*
 * Tests for the contact modules, run behind the licence check with the contact and dispo products.
 * Start initializes them and then puts in a recording message service, which the tests read to
 * check what the user would have been told. ClickOutputMenu shows the main window, clicks an
 * Output menu entry from the shown event and rethrows any failure after the window closes. The
 * import and export jobs run through a JobLog owned by the test instance, which returns the log
 * lines and is disposed after each test. The address service and the FTP transfer are run against
 * a local stub host and a Python FTP server process that the tests start and stop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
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
using Jalbeno.Core.Import;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Modularity;
using Jalbeno.Core.Regions;
using Jalbeno.Core.Services.Common;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Export;
using Jalbeno.DataClasses.FileTransfer;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Regions;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;
using Jalbeno.Kontakt;
using Jalbeno.Kontakt.Export;
using Jalbeno.Kontakt.Import;
using Jalbeno.Kontakt.Services;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// The modules of TS_Contact.Forms behind the licence check.
    /// </summary>
    public class ContactFormsTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test and calls Dispose afterwards, so
        /// each test has its own job log.
        /// </summary>
        private readonly JobLog m_jobs = new JobLog();

        public void Dispose()
        {
            m_jobs.Dispose();
        }

        /// <summary>
        /// The log lines of one run are joined with newlines; tests concatenate two runs and search
        /// the result for substrings.
        /// </summary>
        private string RunJobs(params string[] args) => string.Join("\n", m_jobs.RunJobs(args));

        private static TestMessageService Start()
        {
            BehindLicence.Start();
            ts_evt.InitializeModules(new[] { JalbenoProduct.Contact, JalbenoProduct.Dispo, JalbenoProduct.Disposition });
            // After the modules, so the services they hand on (the remote daily schedule's) keep the program's own.
            var messages = new TestMessageService { Answer = MessageServiceResult.No };
            // One instance for every resolve, so messages raised anywhere in the program land in
            // the list the test reads.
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
                    // The Output menu is reached through the window's non-public
                    // toolStripContainer field, read by reflection.
                    var container = (ToolStripContainer)shell.MainWindow.GetType().GetField("toolStripContainer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(shell.MainWindow);
                    var menu = container.TopToolStripPanel.Controls.OfType<MenuStrip>().Single();
                    var output = (ToolStripMenuItem)menu.Items["mainmenu.output"];
                    output.DropDownItems[actionId].PerformClick();
                    // The newest view in the document region is passed on as IView; callers cast
                    // it to the view they expect.
                    check(Dependency.Resolve<IRegionManager>().Regions[MainRegionNames.DocumentRegion].Views.Last());
                }
                catch (Exception exception)
                {
                    failure = exception;
                }
                // The window is closed even after a failure, so that ShowMainWindow returns and
                // the assertion can report it.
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
            // Fails if the name of any failed module contains one of the three words.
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
            // Clears persons and the tables holding their cast rows, so the table holds only the
            // two persons saved below.
            db.ExecuteNonQuery("delete from ts_cast; delete from ts_basiccast; delete from ts_castrepertoire; delete from persons; delete from addressplan");
            new ts_DataPerson { Name = "Berger", FirstName = "Anna", City = "Wien" }.Save();
            new ts_DataPerson { Name = "Adler", FirstName = "Max", City = "Linz" }.Save();
            var plan = new ts_DataAddressPlan { Name = "Phone list", Columns = "Name, FirstName, City" };
            plan.Save();

            ClickOutputMenu("mainmenu.output.showaddresslistview", shown =>
            {
            var view = (TsDocumentPreviewView)shown;
            var settings = (Kontakt.Addressplan.ctrlAddressPlan)view.Report.SettingsControl;
            // No plan is chosen after loading the user settings, so the document has no elements.
            settings.LoadUserSettings();
            Assert.Empty(view.CreateDocument().Elements);

            settings.Plan = plan;
            var table = view.CreateDocument().Elements.OfType<TableElement>().Single();
            // The header row repeats the plan's column list, and the persons follow sorted by
            // name: Adler before Berger, although Berger was saved first.
            Assert.Equal(new[] { "Name", "FirstName", "City" }, table.Rows[0].Cells.Select(c => c.DisplayText));
            Assert.Equal(new[] { "Adler", "Berger" }, table.Rows.Skip(1).Select(r => r.Cells[0].DisplayText));

            var dir = Path.Combine(Path.GetTempPath(), "jalbeno-addresslist");
            Directory.CreateDirectory(dir);
            // SaveDocument is given a path without extension and returns the path of the file it
            // wrote, which is then opened.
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
            // The PDF is read as text: it must start with the PDF header and hold the name as a
            // string literal opened by a parenthesis.
            var pdf = File.ReadAllText(view.SaveDocument(Path.Combine(dir, "list"), ts_FileTools.FileFormat.PDF));
            Assert.StartsWith("%PDF-1.4", pdf);
            Assert.Contains("(Adler", pdf);
            });
            // Checked after the window is closed: no message was raised during the whole run.
            Assert.Empty(messages.Messages);
        }

        [Fact]
        public void ArtisticReport_OpensTheReportTypeGivenAndReportsOneThatIsMissing()
        {
            var messages = Start();
            // A collective report type, while Start only initializes contact and dispo products.
            var reportType = typeof(Chor.Forms.CollectiveDutyReport).FullName;
            ClickOutputMenu("mainmenu.output.showartisticreportview", shown =>
            {
                var selection = (TSDocumentArtisticReportSelection)((TsDocumentPreviewView)shown).Report;
                Assert.Contains(reportType, selection.ReportTypes);
                // The selection lists the type but chooses none until Configure passes it as
                // "reporttype".
                Assert.Null(selection.SelectedReport);
                ((TsDocumentPreviewView)shown).Configure(new Dictionary<string, object> { { "reporttype", reportType } });
                Assert.IsType<Chor.Forms.CollectiveDutyReport>(selection.SelectedReport);
                // Creating the document gives null, and the single recorded message names the
                // report type.
                Assert.Null(((TsDocumentPreviewView)shown).CreateDocument());
            });
            Assert.Contains(reportType, messages.Messages.Single());
        }

        [Fact]
        public void ContactSettingsPage_SavesAndLoadsTheGlobalSettings()
        {
            Start();
            var page = new ContactSettingsPage(Dependency.Resolve<ISettingsService>());
            // Loaded before the controls are changed, so the later save writes the edited values
            // over the stored ones.
            page.LoadSettings();
            var check = (CheckBox)page.Controls.Find("chkWriteProtectAddressOfContactsWithPersonnelNumber", true).Single();
            check.Checked = true;
            ((TextBox)page.Controls.Find("txtNameDelimiter", true).Single()).Text = "/";
            page.SaveSettings();

            // Read back from the settings service to show that the save reached the global
            // setting.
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
            // Inserted by raw SQL: only Tall gets a height of 190, and Small has no extra data.
            db.ExecuteNonQuery("insert into personadditionaldata (personid, personadditionaldatatypeid, zdint) values (@p0, @p1, 190)", tall.PersonId, type.PersonAdditionalDataTypeId);
            // The insert bypasses the data objects, so the cache is cleared before the filter
            // loads anything.
            ts_evt.DataCache.Clear();

            // The control is placed on a shown form before its data is loaded.
            var control = new PersonExtraInformationFilterControl(Dependency.Resolve<IMessageService>());
            var form = new Form();
            form.Controls.Add(control);
            form.Show();
            control.LoadData();
            var grid = (DataGridView)control.Controls[0];
            grid.Rows.Add();
            // Cell 0 takes the data type, cell 2 the operator and cell 3 the value; cell 1 is left
            // empty.
            grid.Rows[0].Cells[0].Value = type;
            grid.Rows[0].Cells[2].Value = ">";
            grid.Rows[0].Cells[3].Value = 180;
            Assert.True(control.HasCondition);

            // The private SQL builder is called by reflection, and its result is used as a
            // condition of a person filter. Only Tall passes, since 190 > 180.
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
            // Two qualifications in different modules; the tree shows only the contact one.
            new ts_DataQualification { Name = "Driving licence", Module = ts_Module.Kontakt }.Save();
            new ts_DataQualification { Name = "Stage rigging", Module = ts_Module.Dispo }.Save();
            var control = new QualificationFilterControl();
            Assert.False(control.HasCondition);
            control.LoadData();
            var tree = ((Core.Controls.Filter.ctrlQualificationTreeView)control.Controls[0]).Tree;
            Assert.Equal(new[] { "Driving licence" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.False(control.HasCondition);
            tree.Nodes[0].Checked = true;
            // HasCondition follows the checked nodes, and ResetFilter clears them again.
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
                // With the URL set but nothing listening, the service gives null instead of
                // throwing.
                Assert.Null(service.GetCities("10115"));
                var data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "addresses.txt");
                // The stub host serves cities and streets from the data file next to the test
                // binaries.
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
                // Resets the URL even when an assertion fails.
                ts_DataSetting_C.SetGlobalSetting<string>("DBSetting", "ToolsServiceUrl", null);
            }
        }

        [Fact]
        public void ImportAddressDataJob_UpdatesTheAddressesOfThePersonsFoundByTheKeyAndLogsUnknownOnes()
        {
            Start();
            ts_evt.aktConnection.ExecuteNonQuery("delete from ts_cast; delete from ts_basiccast; delete from ts_castrepertoire; delete from persons");
            new ts_DataPerson { Name = "Berger", PersonnelNo = "P-1", Street = "Alte Gasse 1", City = "Wien" }.Save();
            new ts_DataPerson { Name = "Adler", PersonnelNo = "P-2" }.Save();
            var file = Path.Combine(TestDatabase.NewFolder(), "addresses.csv");
            // The header row is skipped. " p-1 " with spaces and in lower case still finds P-1,
            // and P-9 matches nobody, so it is logged.
            File.WriteAllLines(file, new[] { "number;street;post code;city", " p-1 ;Ring 3;4020;Linz", "P-9;Weg 1;1010;Wien", "P-2;Markt 5;8010;Graz" });
            var settings = new MappedFieldDataImportSettings { FilePath = file, FirstRowIsHeader = true };
            settings.MappedFields.AddRange(new[] { "PERSON_PERSONNELNO", "PERSON_STREET", "PERSON_POSTCODE", "PERSON_CITY" }.Select((id, i) => new MappedField { ColumnIndex = i, FieldId = id }));
            // The mapped field settings are stored as XML under the import settings section with
            // the name "Addresses", which the job is given.
            ts_DataSetting_C.SetGlobalSetting(AddressDataImportController.SettingsSection, "Addresses", ts_Serialization.SerializeToXmlString(settings));

            // Runs the job twice, with both argument styles; the second names settings that do not
            // exist.
            var log = RunJobs("/importjob", "Addresses") + RunJobs("--importjob=Nothing");

            var persons = ts_DataObject.Load<ts_DataPerson>(null).ToDictionary(p => p.Name);
            // Still two persons: the unknown key P-9 is logged and not added.
            Assert.Equal(2, persons.Count);
            // The stored personnel number stays "P-1" and is not replaced by the file's " p-1 ".
            Assert.Equal(new[] { "Ring 3", "4020", "Linz", "P-1" }, new[] { persons["Berger"].Street, persons["Berger"].PostCode, persons["Berger"].City, persons["Berger"].PersonnelNo });
            Assert.Equal(new[] { "Markt 5", "8010", "Graz" }, new[] { persons["Adler"].Street, persons["Adler"].PostCode, persons["Adler"].City });
            Assert.Contains("Person P-9 not found", log);
            Assert.Contains("The import settings Nothing were not found", log);
        }

        [Fact]
        public void PersonDataExportJob_WritesTheAddressPlanToTheProfileFileAndSendsItByFtp()
        {
            Start();
            ts_evt.aktConnection.ExecuteNonQuery("delete from ts_cast; delete from ts_basiccast; delete from ts_castrepertoire; delete from persons; delete from addressplan; delete from ts_exportprofile");
            new ts_DataPerson { Name = "Berger", FirstName = "Anna", City = "Wien" }.Save();
            var plan = new ts_DataAddressPlan { Name = "Phone list", Columns = "Name, City" };
            plan.Save();
            var folder = TestDatabase.NewFolder();
            var exportSettings = new AddressPlanExportSettings { AddressPlanId = plan.AddressPlanId, OutputPath = Path.Combine(folder, "persons.xlsx") };
            // The FTP server of the file transfer tests, on a free port, serving a folder of its own; it ends when its input closes.
            var ftpRoot = TestDatabase.NewFolder();
            // The server script is looked up relative to the test binary folder.
            var script = Path.GetFullPath(Path.Combine(TestDatabase.BinFolder, "..", "scripts", "ftp-server.py"));
            using (var ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"{script} {ftpRoot} export secret") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true }))
            {
                try
                {
                    // The first line the server prints gives the port as its second word.
                    var port = ftp.StandardOutput.ReadLine().Split(' ')[1];
                    // The password is stored encrypted with ts_Crypto.
                    var transfer = new FileTransferSettings { FileTransferProviderId = "FtpFileTransferProvider", Server = "127.0.0.1:" + port, UserName = "export", Password = ts_Crypto.Encrypt("secret") };
                    new ts_DataExportProfile { Name = "Addresses", ExportProvider = "AddressPlanExportProvider", ExportProviderSettings = ts_Serialization.SerializeToXmlString(exportSettings), TransferSettings = ts_Serialization.SerializeToXmlString(transfer) }.Save();

                    // The job is asked for "addresses" while the profile is named "Addresses", so
                    // the lookup must ignore case.
                    var log = RunJobs("/personexportjob", "addresses") + RunJobs("--personexportjob=Missing");

                    using (var zip = ZipFile.OpenRead(exportSettings.OutputPath))
                    {
                        // The texts of all XML parts of the workbook are joined so that plan name
                        // and person data can be searched together.
                        var text = string.Concat(zip.Entries.Where(e => e.FullName.EndsWith(".xml")).Select(e => new StreamReader(e.Open()).ReadToEnd()));
                        Assert.Contains("Phone list", text);
                        Assert.Contains("Berger", text);
                        Assert.Contains("Wien", text);
                    }
                    // The file on the FTP server must be byte for byte the one written locally.
                    Assert.Equal(File.ReadAllBytes(exportSettings.OutputPath), File.ReadAllBytes(Path.Combine(ftpRoot, "persons.xlsx")));
                    Assert.Contains("The person data export wrote " + exportSettings.OutputPath, log);
                    Assert.Contains("The person data export profile \"Missing\" was not found.", log);
                }
                finally
                {
                    ftp.StandardInput.Close();
                    // Waits up to ten seconds for the server to exit.
                    ftp.WaitForExit(10000);
                }
            }
        }
    }
}
