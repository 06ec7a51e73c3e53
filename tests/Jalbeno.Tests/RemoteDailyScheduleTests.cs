/*
 * Starts the program's modules inside the test, then runs a separate editor executable under mono
 * once per daily-schedule operation, so each call reaches this process over IPC. Editor polls this
 * process's open forms while the editor runs and answers each new dialog with the next given
 * action on the form's own thread. It then checks the exit code and returns the editor's trimmed
 * output. The single test seeds uniquely named data and a plan layout, then calls the operations
 * in an order where each one relies on the cast or activity left by the one before. Each call is
 * checked against the output text and the database.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Jalbeno.Core.Composite;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Forms.Activities;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Framework.Logging.Unity;
using Unity;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// The remote daily schedule: the program behind the licence check opens the IPC channel, and a second process (the
    /// stand-in editor) calls each operation over it; the dialogs the service opens are answered here.
    /// </summary>
    public class RemoteDailyScheduleTests
    {
        /// <summary>
        /// Runs the normal bootstrap with the module catalog redirected to the test binaries.
        /// </summary>
        private class TestBootstrapper : Bootstrapper
        {
            public TestBootstrapper(IUnityContainer parent) : base(parent)
            {
            }

            // as the program's, but in the test's folder (a test domain has no entry assembly)
            protected override IModuleCatalog CreateModuleCatalog()
            {
                // Loads assemblies named ts_ followed by one or more dot-terminated segments and
                // dll, such as ts_Dispo.dll.
                return new CustomModuleCatalog(ContainerExtension) { ModulePath = TestDatabase.BinFolder, FilePattern = @"^ts_([^\.]+\.)+dll$" };
            }
        }

        /// <summary>
        /// Runs the editor with the arguments and answers the dialogs that open meanwhile, in order.
        /// </summary>
        private static string Editor(string arguments, params Action<Form>[] answers)
        {
            // The editor is started with mono from the binaries folder, with both streams
            // redirected so they can be read here.
            var start = new ProcessStartInfo("mono", "DailyScheduleEditor.exe " + arguments)
            {
                WorkingDirectory = TestDatabase.BinFolder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // Forms already answered, so a dialog still visible on the next poll is not answered
            // twice.
            var answered = new HashSet<Form>();
            var next = 0;
            using (var process = Process.Start(start))
            {
                // Both streams are drained asynchronously, so a full pipe cannot block the editor
                // while this loop waits.
                var output = process.StandardOutput.ReadToEndAsync();
                var error = process.StandardError.ReadToEndAsync();
                var until = DateTime.Now.AddSeconds(60);
                // Polls every 100 ms until the editor exits or 60 seconds pass.
                while (!process.WaitForExit(100) && DateTime.Now < until)
                {
                    var form = OpenForms().FirstOrDefault(f => !answered.Contains(f) && f.Visible && f.IsHandleCreated);
                    // Dialogs beyond the given answers stay open; the editor then usually times
                    // out, and the count check below fails.
                    if (form != null && next < answers.Length)
                    {
                        answered.Add(form);
                        var answer = answers[next++];
                        // BeginInvoke runs the answer on the form's UI thread without blocking the
                        // poll loop.
                        form.BeginInvoke(new Action(() => answer(form)));
                    }
                }
                Assert.True(process.HasExited, "the editor did not end: " + arguments);
                // Standard error becomes the failure message.
                Assert.True(process.ExitCode == 0, error.Result);
                // Each given answer must have been used, in order.
                Assert.Equal(answers.Length, next);
                // Only trailing line breaks are removed; the "Meier A., " output keeps its inner
                // trailing space.
                return output.Result.TrimEnd('\r', '\n');
            }
        }

        private static List<Form> OpenForms()
        {
            try
            {
                // Enumerating OpenForms while another thread opens or closes a form throws; an
                // empty list just means the next poll retries.
                return Application.OpenForms.Cast<Form>().ToList();
            }
            catch (InvalidOperationException)
            {
                return new List<Form>();
            }
        }

        /// <summary>
        /// Records every offered item text into shown, then selects exactly the listed texts and
        /// confirms; listed texts that are not offered are ignored.
        /// </summary>
        private static Action<Form> Pick(List<string> shown, params string[] items)
        {
            return form =>
            {
                var dialog = (ListSelectionDialog)form;
                shown.AddRange(dialog.lstItems.Items.Cast<object>().Select(i => i.ToString()));
                dialog.lstItems.ClearSelected();
                for (int i = 0; i < dialog.lstItems.Items.Count; i++)
                {
                    dialog.lstItems.SetSelected(i, items.Contains(dialog.lstItems.Items[i].ToString()));
                }
                dialog.btnOK.PerformClick();
            };
        }

        private static Action<Form> Details(ts_DataActivityType type, ts_DataProduction production, DateTime end)
        {
            return form =>
            {
                var dialog = (ActivityDetailsDialog)form;
                // Items are matched by id, because the dialog holds its own loaded instances;
                // Single throws if the type is missing.
                dialog.cbType.SelectedItem = dialog.cbType.Items.Cast<ts_DataActivityType>().Single(t => t.ActivityTypeId == type.ActivityTypeId);
                dialog.cbProduction.SelectedItem = dialog.cbProduction.Items.Cast<ts_DataProduction>().Single(p => p.ProductionId == production.ProductionId);
                dialog.dtpEnd.Value = end;
                dialog.btnOK.PerformClick();
            };
        }

        /// <summary>
        /// Strips mnemonic ampersands so "&amp;Yes" matches.
        /// </summary>
        private static void Yes(Form messageBox)
        {
            messageBox.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick();
        }

        /// <summary>
        /// Saves and returns the same object, so seeded rows can be built inline.
        /// </summary>
        private static T Saved<T>(T item) where T : ts_DataObject
        {
            item.Save();
            return item;
        }

        [Fact]
        public void EditorCallsEachOperationOverIpc()
        {
            var db = TestDatabase.Login();
            var day = DateTime.Today;
            // Six hex characters make names unique per run, so rows left by earlier runs in the
            // same database do not clash.
            var run = Guid.NewGuid().ToString("N").Substring(0, 6);
            var group = Saved(new ts_DataOwnerGroup { Name = "Chor " + run });
            var department = Saved(new ts_DataDepartment { Name = "Chor " + run });
            var contractType = Saved(new ts_DataContractType { Name = "Fest " + run });
            // The season spans a month either side of today, so today's activity falls in it.
            var season = Saved(new ts_DataSeason { Name = run, StartDate = day.AddMonths(-1), EndDate = day.AddMonths(1) });
            var production = Saved(new ts_DataProduction { Name = "Carmen " + run });
            var soprano = Saved(new ts_DataRole { ProductionId = production.ProductionId, Name = "Soprano" });
            var alto = Saved(new ts_DataRole { ProductionId = production.ProductionId, Name = "Alto" });
            var rehearsal = Saved(new ts_DataActivityType { Name = "Probe " + run, BaseCategory = ts_DataActivityType_C.ts_BaseCategorys.Rehearsal });
            var anna = Saved(new ts_DataPerson { LastName = "Meier", FirstName = "Anna", MatchCode = "MEA", OwnerGroupId = group.OwnerGroupId });
            var bernd = Saved(new ts_DataPerson { LastName = "Meier", FirstName = "Bernd", MatchCode = "MEB", OwnerGroupId = group.OwnerGroupId });
            var carla = Saved(new ts_DataPerson { LastName = "Huber", FirstName = "Carla", MatchCode = "HUC", OwnerGroupId = group.OwnerGroupId });
            foreach (var person in new[] { anna, bernd, carla })
            {
                // Contracts with the department and contract type named in the absence-planning
                // setting below, started a week ago, so all three persons count as employed today.
                db.ExecuteNonQuery("insert into ts_contract (personid, contracttypeid, departmentid, startdate) values (@p0, @p1, @p2, @p3)",
                                   person.PersonId, contractType.ContractTypeId, department.DepartmentId, day.AddDays(-7));
            }
            // Anna has a basic cast as Soprano and Carla as Alto; Bernd has none.
            Saved(new ts_DataBasicCast { ProductionId = production.ProductionId, SeasonId = season.SeasonId, RoleId = soprano.RoleId, PersonId = anna.PersonId, GroupPosition = 1, OwnerGroupId = group.OwnerGroupId });
            Saved(new ts_DataBasicCast { ProductionId = production.ProductionId, SeasonId = season.SeasonId, RoleId = alto.RoleId, PersonId = carla.PersonId, GroupPosition = 2, OwnerGroupId = group.OwnerGroupId });
            var activity = Saved(new ts_DataActivity
            {
                ActivityTypeId = rehearsal.ActivityTypeId, ProductionId = production.ProductionId, SeasonId = season.SeasonId, OwnerGroupId = group.OwnerGroupId,
                Start = day.AddHours(10), End = day.AddHours(13)
            });
            // A daily-schedule layout whose settings name the new owner group for activities and
            // persons.
            var plan = Saved(new ts_DataPlanLayout
            {
                Kind = ts_BasicData.DailySchedule, Name = run,
                Settings = "{ \"OwnerGroups\": [\"Chor " + run + "\"], \"OwnerGroupsPersons\": [\"Chor " + run + "\"] }"
            });
            // Absence planning for this layout is limited to the new department and contract type
            // and to new absences only.
            ts_DataSetting_C.SetGlobalSetting("DailyScheduleAbsencePlaning", plan.PlanLayoutId.ToString(),
                new DailyScheduleAbsencePlaningSettings { DepartmentNames = new List<string> { department.Name }, ContractTypeNames = new List<string> { contractType.Name }, OnlyNewAbsences = true });

            // behind the licence check, as Program.Main
            var container = new UnityContainer();
            container.AddNewExtension<LogExtension>();
            new TestBootstrapper(container).Run();
            // An empty product list still initializes the modules that the IPC service needs.
            ts_evt.InitializeModules(new JalbenoProduct[0]);

            var id = activity.ActivityId;
            var p = plan.PlanLayoutId;
            var shown = new List<string>();
            // Re-reads the activity's casts each time it is called and sorts the person ids.
            Func<int[]> castPersons = () => new ts_DataCast_C(db, new CastFilter { Activity = activity }).Select(c => c.PersonId).OrderBy(i => i).ToArray();

            // the basic cast of the match code, needed as the cell says
            Assert.Equal("Meier A., ", Editor($"GetNameByMatchCode MEA {id} 10:00-12:00 {p}"));
            // The match code MEA produced exactly one cast, from Anna's basic cast as Soprano.
            var cast = new ts_DataCast_C(db, new CastFilter { Activity = activity }).Single();
            Assert.Equal(new[] { soprano.RoleId, anna.PersonId }, new[] { cast.RoleId, cast.PersonId });
            // The need ends at 12:00, the end of the passed time range, not at the activity's
            // 13:00 end.
            Assert.Equal(day.AddHours(12), cast.NeedEnd);

            // Anna is cast in her role already, so only Carla is added
            Assert.Equal("Huber C.", Editor($"CastActivity {id} 10:00-13:00 {p}", Pick(shown, "Meier, Anna (Soprano)", "Huber, Carla (Alto)")));
            // Both are cast now, while the output names only the newly added Carla.
            Assert.Equal(new[] { anna.PersonId, carla.PersonId }, castPersons());

            // free days for the one not cast that day
            shown.Clear();
            // Anna and Carla are cast today, so the dialog offers Bernd alone, as shown confirms.
            Assert.Equal("Meier B.", Editor($"AddFreeDays {day:yyyy-MM-dd} {p}", Pick(shown, "Meier, Bernd")));
            Assert.Equal(new[] { "Meier, Bernd" }, shown);
            // Only Bernd has an absence today among the three.
            Assert.Equal(bernd.PersonId, ts_DataObject.Load<ts_DataAbsence>(db, "absencedate = @p0 and personid in (@p1, @p2, @p3)", day, anna.PersonId, bernd.PersonId, carla.PersonId).Single().PersonId);

            // shown is not cleared here and is not checked again; only Carla is picked for
            // removal.
            Assert.Equal("Huber C.", Editor($"DeleteCast {id}", Pick(shown, "Huber, Carla (Alto)")));
            // Removes the remaining cast by last name, which leaves the activity with no casts.
            Assert.Equal("True", Editor($"DeleteOneCast Meier {id}"));
            Assert.Empty(castPersons());

            // The details dialog moves the end to 14:00, then a message box is confirmed with Yes.
            var line = Editor($"EditActivity {id} {p}", Details(rehearsal, production, day.AddHours(14)), Yes);
            // The output line ends with a pipe and the activity id; the end time appears in the
            // current culture's short time format.
            Assert.EndsWith("|" + id, line);
            Assert.Contains(day.AddHours(14).ToString("t"), line);
            Assert.Equal(day.AddHours(14), ts_DataObject.Load<ts_DataActivity>(db, "activityid = @p0", id).Single().End);

            // The same details dialog confirms the new activity; no Yes is needed here.
            var added = Editor($"AddActivity {day:yyyy-MM-dd}T15:00 {day:yyyy-MM-dd}T17:00 {p}", Details(rehearsal, production, day.AddHours(17)));
            // The new id is whatever follows the last pipe in the output.
            var newId = int.Parse(added.Substring(added.LastIndexOf('|') + 1));
            var newActivity = ts_DataObject.Load<ts_DataActivity>(db, "activityid = @p0", newId).Single();
            Assert.Equal(new[] { day.AddHours(15), day.AddHours(17) }, new[] { newActivity.Start, newActivity.End });

            // The deletion is confirmed with Yes, and the editor reports True.
            Assert.Equal("True", Editor($"DeleteActivity {newId}", Yes));
            Assert.Empty(ts_DataObject.Load<ts_DataActivity>(db, "activityid = @p0", newId));
        }
    }
}
