/*
 * Runs the update controller against a local WCF update service that serves a folder, and runs the
 * program's private start-up check against an address where nothing listens. The first test
 * compares server and application folders file by file after updates that announce an older and
 * then a newer version. The second expects a failed check to produce one error message and let the
 * start continue.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Configuration;
using Jalbeno.Stubs.UpdateServer;
using Jalbeno.Update.Core;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// The update check at start against the stand-in update server, over WCF's BasicHttpBinding.
    /// </summary>
    public class UpdateTests
    {
        /// <summary>
        /// Binding to port 0 lets the OS pick a free loopback port; the listener is stopped so the
        /// service can bind that port, and in the failure test nothing binds it.
        /// </summary>
        private static string FreeUrl()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return $"http://127.0.0.1:{port}/UpdateService.svc";
        }

        private static void Update(string url, string folder)
        {
            var controller = UpdateController.Create(new UpdateControllerConfig { UpdateUrl = url, ApplicationFolder = folder });
            controller.UseAssemblyVersion = true;
            controller.DoUpdate();
        }

        [Fact]
        public void NewerVersion_DownloadsTheChangedFilesOnly_AnOlderOneNothing()
        {
            var server = TestDatabase.NewFolder();
            var app = TestDatabase.NewFolder();
            Directory.CreateDirectory(Path.Combine(server, "de"));
            Directory.CreateDirectory(Path.Combine(app, "de"));
            File.WriteAllText(Path.Combine(server, "TS_Remote.dll"), "same");
            File.WriteAllText(Path.Combine(app, "TS_Remote.dll"), "same");
            File.WriteAllText(Path.Combine(server, "de", "Jalbeno.resources.dll"), "new");
            File.WriteAllText(Path.Combine(app, "de", "Jalbeno.resources.dll"), "old");
            // ApplicationConfig.json exists only in the application folder and must survive the
            // update untouched.
            File.WriteAllText(Path.Combine(app, "ApplicationConfig.json"), "{}");
            // An unchanged write time later shows that the identical file was not written again.
            var unchanged = File.GetLastWriteTimeUtc(Path.Combine(app, "TS_Remote.dll"));

            var url = FreeUrl();
            using (FolderUpdateService.Start(server, "0.0.0.0", url))
            {
                Update(url, app);
                Assert.Equal("old", File.ReadAllText(Path.Combine(app, "de", "Jalbeno.resources.dll")));
            }
            // as at the start, on a thread with the windows' synchronization context
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            using (FolderUpdateService.Start(server, "999.0", url))
            {
                Update(url, app);
            }
            // The previous context is restored so later code on this thread does not post to a
            // Windows Forms context.
            SynchronizationContext.SetSynchronizationContext(context);
            Assert.Equal("new", File.ReadAllText(Path.Combine(app, "de", "Jalbeno.resources.dll")));
            // Same content on both sides means no download.
            Assert.Equal(unchanged, File.GetLastWriteTimeUtc(Path.Combine(app, "TS_Remote.dll")));
            Assert.Equal("{}", File.ReadAllText(Path.Combine(app, "ApplicationConfig.json")));
        }

        [Fact]
        public void Start_ShowsAFailedUpdateCheckAndGoesOn()
        {
            // Every question is answered No.
            var messages = new TestMessageService { Answer = MessageServiceResult.No };
            var config = new ApplicationConfig { Update = new UpdateConfig { EnableAutoUpdate = true, UpdateUrl = FreeUrl() } };
            var program = typeof(Bootstrapper).Assembly.GetType("Jalbeno.Program");
            // Nothing listens at a FreeUrl address, so the check fails; it must report the failure
            // and return rather than throw.
            program.GetMethod("CheckForUpdate", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { config, messages, false });
            // GetMethod without binding flags finds only public members, so CloseSplashScreen must
            // be public.
            program.GetMethod("CloseSplashScreen").Invoke(null, null);
            Assert.Single(messages.Messages, m => m.StartsWith("error: "));
        }
    }
}
