/*
 * Tests of LibraryService on the test database. Each test takes the service from Service, which
 * starts the licensed container, initialises the modules and registers the class's own
 * TestMessageService. The test can then queue answers to questions and read the messages shown.
 * Data comes from the Library helper, and attachments are added through the score attachment tool
 * service. The mail test starts a local aiosmtpd server on a port from FreePort and waits with
 * WaitForPort until it accepts connections. Afterwards it clears the SMTP settings again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Jalbeno.Core;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Mailing;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Library.Forms;
using Jalbeno.Library.Forms.Notes;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// 017: the library service on the test database.
    /// </summary>
    public class LibraryServiceTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test starts with its own
        /// message service, answers and recorded messages.
        /// </summary>
        private readonly TestMessageService m_messages = new TestMessageService();

        private LibraryService Service()
        {
            BehindLicence.Start();
            ts_evt.InitializeModules(new JalbenoProduct[0]);
            // Registers m_messages as the IMessageService before the library service is resolved,
            // so the tests can answer its questions.
            Dependency.Registrar.Register<IMessageService>(m_messages);
            return (LibraryService)Dependency.Resolve<ILibraryService>();
        }

        /// <summary>
        /// Adds the bytes as an attachment with the given file name to the copy, keyed by its
        /// ResourceObjectId.
        /// </summary>
        private static void Attach(ts_DataNoteResourceObject copy, string fileName, byte[] data) =>
            Dependency.Resolve<IScoreAttachmentToolsService>().AddAttachment(copy.ResourceObjectId, new MemoryStream(data), fileName, null);

        [Fact]
        public void AutomaticCode_FillsTheCopysFieldsIntoTheGlobalFormat()
        {
            var service = Service();
            var copy = Library.Copy(Library.Score("C-17"), "Pult 1");
            // With an empty format the code counts as not set up, and GetAutomaticCode gives an
            // empty string.
            service.SetAutomaticCodeFormatString(string.Empty);
            Assert.False(service.IsAutomaticCodeFormatSetup());
            Assert.Equal(string.Empty, service.GetAutomaticCode(copy));

            // Bracketed names pick fields of the copy, with Resource.Code reaching into its score:
            // for score C-17 and copy Pult 1 the code becomes C-17/Pult 1/ followed by the copy's
            // id.
            service.SetAutomaticCodeFormatString("[Resource.Code]/[Name]/[ResourceObjectId]");

            // A new service with almost every dependency null still sees the format, so the format
            // is read from the global setting rather than held by the instance.
            Assert.True(new LibraryService(null, Dependency.Resolve<IScoreAttachmentToolsService>(), null, null, null, m_messages).IsAutomaticCodeFormatSetup());
            Assert.Equal("C-17/Pult 1/" + copy.ResourceObjectId, service.GetAutomaticCode(copy));
            // Resetting the global format keeps other tests from seeing it.
            service.SetAutomaticCodeFormatString(string.Empty);
        }

        [Fact]
        public void AddScoreResourceObjects_NumbersTheNewCopiesFromTheStartValues()
        {
            var service = Service();
            var score = Library.Score("B-2");
            var condition = new ts_DataResourceObjectCondition { Name = "good" };
            condition.Save();

            // With SignatureStart 10 and Count 3, [value] runs 10, 11, 12 and [Code] takes the
            // score's code, giving B-2-10 to B-2-12.
            Assert.True(service.AddScoreResourceObjects(score, new ScoreResourceObjectCreationParameters
            {
                Count = 3, SignatureFormat = "[Code]-[value]", SignatureStart = 10, ConditionId = condition.ResourceObjectConditionId
            }));

            var copies = new ts_DataNoteResourceObject_C(null, score);
            Assert.Equal(new[] { "B-2-10", "B-2-11", "B-2-12" }, copies.Select(c => c.Name));
            Assert.All(copies, c => Assert.Null(c.IdentificationCode));
            Assert.All(copies, c => Assert.Equal(condition, c.Condition));
            // A count of zero creates nothing and still returns true.
            Assert.True(service.AddScoreResourceObjects(score, new ScoreResourceObjectCreationParameters { Count = 0 }));
        }

        [Fact]
        public void DeleteNoteResourceObject_KeepsBorrowedOrAttachedCopiesAndOffersToSetThemInactive()
        {
            var service = Service();
            var score = Library.Score("D-1");
            var borrowed = Library.Copy(score, "borrowed");
            Library.Borrow(borrowed, Library.Person("Huber"), returned: true);
            var attached = Library.Copy(score, "attached");
            Attach(attached, "a.pdf", new byte[] { 1 });
            var free = Library.Copy(score, "free");
            var locked = Library.Copy(score, "locked");
            locked.IsLocked = true;

            // A locked copy is refused outright.
            Assert.False(service.DeleteNoteResourceObject(locked));
            // A copy with a borrow history, here already returned, is kept and, with the message
            // service's default answer, set inactive.
            Assert.False(service.DeleteNoteResourceObject(borrowed));
            Assert.True(borrowed.IsInactive);
            // Declining the question for the attached copy keeps it active.
            m_messages.Answer = MessageServiceResult.No;
            Assert.False(service.DeleteNoteResourceObject(attached));
            Assert.False(attached.IsInactive);
            Assert.True(service.DeleteNoteResourceObject(free));

            var left = new ts_DataNoteResourceObject_C(null, score);
            // Only the free copy is gone; the others remain in the order they were created.
            Assert.Equal(new[] { "borrowed", "attached", "locked" }, left.Select(c => c.Name));
            Assert.True(left[0].IsInactive);
            // An inactive borrowed copy is only reported.
            Assert.False(service.DeleteNoteResourceObject(left[0]));
            Assert.StartsWith("info:", m_messages.Messages.Last());
        }

        [Fact]
        public void DeleteNoteResource_DeletesTheDeletableCopiesAndKeepsTheScoreWithTheRest()
        {
            var service = Service();
            // A score with a count of 5 and three copies, the first of them currently borrowed.
            var score = Library.Score("E-5", count: 5);
            Library.Borrow(Library.Copy(score, "1"), Library.Person("Berger"));
            Library.Copy(score, "2");
            Library.Copy(score, "3");
            // Declining keeps the item's count.
            m_messages.Answers.Enqueue(MessageServiceResult.No);
            // With the first answer No nothing is deleted, and the stored count stays 5.
            Assert.False(service.DeleteNoteResource(score));
            Assert.Equal(5, ts_DataClass.LoadData<ts_DataNoteResource>("resourceid = @p0", score.ResourceId).Single().Count);

            // Without a queued answer the two free copies are deleted, but the borrowed copy keeps
            // the score, and the stored count drops to the one remaining copy.
            Assert.False(service.DeleteNoteResource(score));

            Assert.Equal(new[] { "1" }, new ts_DataNoteResourceObject_C(null, score).Select(c => c.Name));
            Assert.Equal(1, ts_DataClass.LoadData<ts_DataNoteResource>("resourceid = @p0", score.ResourceId).Single().Count);

            var empty = Library.Score("E-6");
            // A score without copies is deleted together with its database row.
            Assert.True(service.DeleteNoteResource(empty));
            Assert.Empty(ts_DataClass.LoadData<ts_DataNoteResource>("resourceid = @p0", empty.ResourceId));
        }

        [Fact]
        public void SendAttachmentsToBorrowers_MailsTheAttachmentsToEachCurrentBorrowerOnce()
        {
            var service = Service();
            var score = Library.Score("F-1");
            var first = Library.Copy(score, "1");
            var second = Library.Copy(score, "2");
            var current = Library.Person("Roth", "roth@example.org");
            // Roth currently borrows both copies, while Alt only had the second one earlier, so
            // one mail to Roth is expected.
            Library.Borrow(first, current);
            Library.Borrow(second, current);
            Library.Borrow(second, Library.Person("Alt", "alt@example.org"), returned: true);
            // Only the first copy has an attachment, and the mail must carry it.
            Attach(first, "violin1.pdf", new byte[] { 37, 80, 68, 70 });

            var mailDir = Path.Combine(TestDatabase.NewFolder(), "mail");
            var port = FreePort();
            using (var server = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"-m aiosmtpd -n -l 127.0.0.1:{port} -c aiosmtpd.handlers.Mailbox {mailDir}") { UseShellExecute = false }))
            {
                try
                {
                    WaitForPort(port);
                    Dependency.Resolve<ISettingsService>().SetGlobalSetting(new SmtpSettings { Server = "127.0.0.1", Port = port });

                    service.SendAttachmentsToBorrowers(new[] { first, second });
                }
                finally
                {
                    server.Kill();
                    // Clearing the SMTP settings keeps later tests from mailing to the stopped
                    // server.
                    Dependency.Resolve<ISettingsService>().SetGlobalSetting<SmtpSettings>(null);
                }
            }

            // Single checks that the two copies led to one mail in total, so Roth got one and Alt
            // got none.
            var mail = File.ReadAllText(Directory.GetFiles(Path.Combine(mailDir, "new")).Single());
            Assert.Contains("To: roth@example.org", mail);
            Assert.Contains("violin1.pdf", mail);
        }

        /// <summary>
        /// Binding to port 0 makes the system assign a free loopback port; stopping the listener
        /// releases it for the server.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void WaitForPort(int port)
        {
            // Tries up to 100 times, 100 ms apart (about 10 seconds), and returns as soon as a
            // connection succeeds.
            for (var i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("The mail server did not start.");
        }
    }
}
