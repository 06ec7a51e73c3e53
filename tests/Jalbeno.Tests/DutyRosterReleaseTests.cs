/*
 * Covers the duty roster release service, the data cleaning rule for roster data and the artistic
 * duty roster manager, all on data built by PersoData. The release case starts a local Python
 * aiosmtpd server on a free port, which stores each received mail as a file. Released builds the
 * release model, workflow, status and mail settings that point at that server. WaitForPort must
 * succeed before the status change, because that change sends the mails. The server process is
 * killed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Mailing;
using Jalbeno.Core.Services;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Kontakt;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.DataCleaning;
using Jalbeno.Perso.DutyRosterRelease;
using Jalbeno.Perso.EinsatzPlan;
using Unity;
using Xunit;

namespace Jalbeno.Tests
{
    public class DutyRosterReleaseTests
    {
        [Fact]
        public void ReleaseService_SetsTheStatusWeekByWeekCopiesTheRosterAndMailsThroughTheMailServer()
        {
            var mailDir = Path.Combine(Path.GetTempPath(), "jalbeno-mail-" + Guid.NewGuid().ToString("N"));
            var port = FreePort();
            // The Mailbox handler stores each message as a file under mailDir; new mail lands in
            // its "new" subfolder.
            var start = new ProcessStartInfo("/usr/bin/python3", $"-m aiosmtpd -n -l 127.0.0.1:{port} -c aiosmtpd.handlers.Mailbox {mailDir}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var server = Process.Start(start))
            {
                try
                {
                    var data = Released(port, out var released);
                    var week1 = new Zeitraum(PersoData.Monday, PersoData.Monday.AddDays(6));
                    var manager = data.Load();
                    // An early shift F on Wednesday of week 1 in the work plan; the release copies
                    // it into the compared plan.
                    data.Enter(manager, PersoData.Monday.AddDays(2), "F");
                    var service = Dependency.Resolve<IDutyRosterReleaseService>();
                    // The workflow's user group makes Released the only status this user may set.
                    Assert.Equal(new[] { "Released" }, service.GetAvailableStatusForCurrentUser(data.Department, null).Select(s => s.Name));
                    WaitForPort(port, server);

                    // The period runs from Wednesday to the following Wednesday, so it touches two
                    // weeks, and both get the status.
                    var result = service.SetPeriodStatus(data.Department, new Zeitraum(PersoData.Monday.AddDays(2), PersoData.Monday.AddDays(9)), released, null);

                    Assert.Equal(OperationResult.ResultState.Succeeded, result.State);
                    var weeks = service.GetDutyRosterPeriodStatus(data.Department, new Zeitraum(PersoData.Monday, PersoData.Monday.AddDays(13)));
                    Assert.Equal(new[] { "Released", "Released" }, weeks.Values.Select(s => s?.Name));
                    var copy = new ts_DataDutyRoster_C(Jalbeno.DataClasses.Global.ts_evt.aktConnection, new DienstplanFilter(week1) { Contract = data.Contract, DutyRosterTypes = new ts_DataRosterType_C().First(t => t.Name == "Compared plan") });
                    // The copied entry shows the F shift with its times in the compared plan of
                    // week 1.
                    Assert.Equal("06:00-14:00 F", copy.Single().GetWorkShift(ts_Schicht.Früh).DisplayString);
                    var mails = Directory.GetFiles(Path.Combine(mailDir, "new")).Select(File.ReadAllText).ToList();
                    Assert.Equal(2, mails.Count);
                    // The department placeholder is replaced by the department's name, and {week}
                    // stays as literal text.
                    Assert.All(mails, m => Assert.Contains($"Subject: Duty roster {data.Department.Name}: Released {{week}}", m));
                    Assert.All(mails, m => Assert.Contains("The duty roster of  has been set to Released.", m));
                    // One mail goes to the mailing list's address, and one to the head of
                    // department's person.
                    Assert.Contains(mails, m => m.Contains("team@example.org"));
                    Assert.Contains(mails, m => m.Contains(data.Contract.Person.Email));

                    // Setting week 1 again, which is already Released, gives PartiallySucceeded.
                    Assert.Equal(OperationResult.ResultState.PartiallySucceeded, service.SetPeriodStatus(data.Department, week1, released, null).State);
                }
                finally
                {
                    // The server is killed even when an assertion fails, so the process does not
                    // outlive the run.
                    server.Kill();
                    server.WaitForExit();
                }
            }
        }

        [Fact]
        public void ReleaseService_FailsForADepartmentWithoutReleaseModel()
        {
            // PersoData without a department callback, so the department has no release model.
            var data = new PersoData();
            var service = Dependency.Resolve<IDutyRosterReleaseService>();

            var status = new ts_DataDutyRosterPeriodStatus { Name = "Draft" };
            status.Save();

            var result = service.SetPeriodStatus(data.Department, new Zeitraum(PersoData.Monday, PersoData.Monday.AddDays(6)), status, null);

            Assert.Equal(OperationResult.ResultState.Failed, result.State);
            Assert.Equal("The department has no duty roster release model.", result.Message);
        }

        /// <summary>
        /// Asking for information only counts the entry and keeps it. A closed year counts nothing
        /// and keeps it. Otherwise the entry is counted and deleted.
        /// </summary>
        [Theory]
        [InlineData(true, false, 1, 1)]
        [InlineData(false, true, 0, 1)]
        [InlineData(false, false, 1, 0)]
        public void DataCleaningRule_CountsOrDeletesTheRosterDataOfClosedMonths(bool infoOnly, bool yearClosed, int counted, int left)
        {
            var data = new PersoData();
            data.Enter(data.Load(), PersoData.Monday, "F");
            // The month-closed date lies after the rule's end date, so the entry's month counts as
            // closed.
            data.Department.MonthClosedUntil = new DateTime(2026, 6, 30);
            data.Department.Save();
            var settings = new DutyRosterDataCleaningRuleSettings { EndDate = new DateTime(2026, 4, 1), ExpiredMonths = 2, YearClosed = yearClosed };

            var result = new DutyRosterDataCleaningRule().Execute(settings, infoOnly);

            // Rows of other tests' closed months count as well, so a count is at least this department's.
            var rows = result.Rows.Cast<DataRow>().Where(r => (string)r["tablename"] == "ts_dutyroster").Sum(r => Convert.ToInt32(r["rowcount"]));
            Assert.True(counted == 0 ? rows == 0 : rows >= counted);
            Assert.Equal(left, data.Load().GetEintraege().Count);
        }

        [Fact]
        public void ArtisticDutyRosterManager_ShowsTheCastOfTheDayWithItsCaption()
        {
            var data = new PersoData();
            // The manager resolves the cast service from this container.
            data.Container.RegisterType<ICastService, Jalbeno.Dispo.Cast.CastService>();
            data.Enter(data.Load(), PersoData.Monday, "F");
            var type = new ts_DataActivityType { Name = "Rehearsal", ShortName = "R" };
            type.Save();
            var activity = new ts_DataActivity { StartDate = PersoData.Monday.AddHours(10), EndDate = PersoData.Monday.AddHours(12), ActivityTypeId = type.ActivityTypeId };
            activity.Save();
            new ts_DataCast { ActivityId = activity.ActivityId, PersonId = data.Contract.PersonId }.Save();
            // A cast on Tuesday, a day without a duty entry, and a plain entry on Wednesday.
            var tuesday = new ts_DataActivity { StartDate = PersoData.Monday.AddDays(1).AddHours(10), EndDate = PersoData.Monday.AddDays(1).AddHours(12), ActivityTypeId = type.ActivityTypeId };
            tuesday.Save();
            new ts_DataCast { ActivityId = tuesday.ActivityId, PersonId = data.Contract.PersonId }.Save();
            data.Enter(data.Load(), PersoData.Monday.AddDays(2), "F");

            var manager = new ArtisticDutyRosterManager(data.Department);
            manager.LoadData(new Zeitraum(PersoData.Monday, PersoData.Monday.AddDays(6)), ts_DataRosterType_C.GetArbeitsplan(), PersoData.Monday, null, null);

            // Monday has both a duty entry and a cast, and its entry is a DutyRosterEntryForCast
            // holding the rehearsal.
            var entry = (DutyRosterEntryForCast)manager.GetDutyRosterRow(data.ContractDepartment)[PersoData.Monday];
            Assert.Equal(activity.ActivityId, entry.GetCastShifts().Single().Activity.ActivityId);
            // Without times the short caption is "1"; with times it is the start time, 10:00.
            Assert.Equal("1", manager.GetShortCaption(false, entry).Single().Text);
            Assert.Equal("10:00", manager.GetShortCaption(true, entry).Single().Text);
            var row = manager.GetDutyRosterRow(data.ContractDepartment);
            // Tuesday has no duty entry, yet its cell still holds the cast shift.
            Assert.Equal(tuesday.ActivityId, ((DutyRosterEntryForCast)row[PersoData.Monday.AddDays(1)]).GetCastShifts().Single().Activity.ActivityId);
            // Wednesday's plain entry has no cast, so its short caption is empty.
            Assert.Empty(manager.GetShortCaption(false, row[PersoData.Monday.AddDays(2)]));
        }

        /// <summary>
        /// A department with a release model whose one workflow releases unset weeks for SecurityAdmin, copies
        /// the roster and mails the head of department and a mailing list (a subject with a field the converter does not
        /// know); the mail server listens on the port.
        /// </summary>
        private static PersoData Released(int port, out ts_DataDutyRosterPeriodStatus released)
        {
            var model = new ts_DataDutyRosterReleaseModel { Name = "Release" };
            // The callback saves the model and sets its id on the department as PersoData builds
            // it.
            var data = new PersoData(department: d =>
            {
                model.Save();
                d.DutyRosterReleaseModelId = model.ReleaseModelId;
            });
            // The contract's person becomes head of department, so the head's mail goes to that
            // person's address.
            data.Department.HeadOfDepartmentId = data.Contract.PersonId;
            data.Department.Save();
            // The cache is updated with the saved department, so code reading the cached one sees
            // the head.
            DataObjectCache.Merge(data.Department);
            var status = new ts_DataDutyRosterPeriodStatus { Name = "Released", IsReleasedStatus = true };
            status.Save();
            // The status is taken from the cache, so the test passes the same instance the service
            // works with.
            released = DataObjectCache.Get<ts_DataDutyRosterPeriodStatus>(status.StatusId);
            var list = new ts_DataMailingList { Name = "Team", Addresses = "team@example.org" };
            list.Save();
            // The one workflow moves weeks to Released for SecurityAdmin, copies into the compared
            // plan and notifies both the head and the list.
            new ts_DataDutyRosterReleaseWorkflow
            {
                ReleaseModelId = model.ReleaseModelId, ToStatusId = released.StatusId, UserGroup = "SecurityAdmin", NotifyHeadOfDepartment = true,
                CopyDutyRosterTargetId = new ts_DataRosterType_C().First(t => t.Name == "Compared plan").RosterTypeId, MailingListId = list.MailingListId
            }.Save();
            Dependency.Resolve<ISettingsService>().SetGlobalSetting(new DutyRosterReleaseMailSettings { Subject = "Duty roster {DutyRoosterReleasePeriod.departmentshortname}: {DutyRoosterReleasePeriod.targetStatus} {week}" });
            // SMTP settings point the service at the local server on the chosen port.
            Dependency.Resolve<ISettingsService>().SetGlobalSetting(new SmtpSettings { Server = "127.0.0.1", Port = port, SenderAddress = "roster@example.org" });
            return data;
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the system pick a free port; its number is read and the
            // listener is released for the mail server.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void WaitForPort(int port, Process server)
        {
            // Tries to connect every 100 ms for up to 20 seconds. It fails at once if the server
            // process has exited.
            var until = DateTime.Now.AddSeconds(20);
            while (true)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Assert.True(DateTime.Now < until && !server.HasExited, "the mail server did not start");
                    System.Threading.Thread.Sleep(100);
                }
            }
        }
    }
}
