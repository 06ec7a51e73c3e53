/*
 * A class fixture, shared by all tests of FileTransferTests, starts real servers on the loopback
 * address. These are two FTP servers from a Python script, one given a self-made certificate, and
 * an sshd that allows only internal-sftp for a local system user. The fixture also boots the
 * program's container so the tests resolve the file transfer providers from it. Each provider goes
 * through connect, upload, download, working directory, delete and disconnect, and the result is
 * checked in the servers' folders. Certificate decisions run through the settings and message
 * services, and disposing the fixture ends the servers and locks the user.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using CommonServiceLocator;
using FluentFTP;
using FluentFTP.Proxy;
using Jalbeno.Core;
using Jalbeno.Core.Certificates;
using Jalbeno.Core.FileTransfer;
using Jalbeno.Core.FileTransfer.Ftp;
using Jalbeno.Core.FileTransfer.Ssh;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Services;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses.FileTransfer;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Framework.Logging.Unity;
using Jalbeno.Framework.Tools;
using Renci.SshNet;
using Unity;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// The program behind the licence check with the file transfer module loaded through the module catalog, and the
    /// servers on 127.0.0.1: pyftpdlib plain and with TLS demanded (a certificate made here), sshd with internal-sftp.
    /// </summary>
    public sealed class FileTransferServers : IDisposable
    {
        /// <summary>
        /// The name is fixed, so the account is created only once per machine; the password changes
        /// with every fixture and is set again through chpasswd.
        /// </summary>
        public const string User = "jalbeno_transfer";
        /// <summary>
        /// The "N" format gives 32 hex digits and no dashes, so the value passes as a single
        /// command-line word.
        /// </summary>
        public readonly string Password = Guid.NewGuid().ToString("N");
        /// <summary>
        /// Holds the certificate, the keys, the sshd configuration and the roots of all three
        /// servers.
        /// </summary>
        public readonly string Folder = TestDatabase.NewFolder();
        public readonly TestMessageService Messages = new TestMessageService();
        public readonly IServiceLocator Locator;
        public readonly int FtpPort, FtpsPort, SftpPort;
        /// <summary>
        /// Every process started through Start, so Dispose can end them.
        /// </summary>
        private readonly List<Process> m_servers = new List<Process>();

        public FileTransferServers()
        {
            TestDatabase.Login();
            var parent = new UnityContainer().AddNewExtension<LogExtension>();
            // The test message service is registered in the parent container before the
            // bootstrapper runs; the tests read the questions it records and set its answer.
            parent.RegisterInstance<IMessageService>(Messages);
            new TestBootstrapper(parent).Run();
            ts_evt.InitializeModules(new JalbenoProduct[0]);
            Locator = ServiceLocator.Current;

            // A constructor that throws leaves no object for xUnit to dispose, so the catch below
            // ends the servers already started before it rethrows.
            try
            {
                Run("openssl", $"req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=127.0.0.1 -keyout {Folder}/key.pem -out {Folder}/cert.pem");
                FtpPort = StartFtp("ftp");
                FtpsPort = StartFtp("ftps", $"{Folder}/cert.pem", $"{Folder}/key.pem");

                // id fails for an unknown user, and check: false lets that exit code through, so
                // useradd runs only then, for a user with no home directory and the nologin shell.
                if (Run("id", User, check: false) != 0)
                    Run("useradd", $"-M -d / -s /usr/sbin/nologin {User}");
                // chpasswd reads "user:password" lines from standard input, which Run writes and
                // then closes.
                Run("chpasswd", null, $"{User}:{Password}\n");
                Directory.CreateDirectory(Path.Combine(Folder, "sftp"));
                // The user must own the sftp root so that uploads can create directories and files
                // there.
                Run("chown", $"{User} {Folder}/sftp");
                Directory.CreateDirectory("/run/sshd");
                Run("ssh-keygen", $"-q -t ed25519 -N \"\" -f {Folder}/hostkey");
                // Port 0 is not used here; FreePort asks the system for a port that is free now,
                // and the configuration below binds sshd to it.
                SftpPort = FreePort();
                // Only password login for the one user, with sftp forced and forwarding off; the
                // last empty item makes the file end with a newline.
                File.WriteAllText(Path.Combine(Folder, "sshd_config"), string.Join("\n",
                    $"Port {SftpPort}", "ListenAddress 127.0.0.1", $"HostKey {Folder}/hostkey", "PidFile none", "UsePAM no",
                    "PasswordAuthentication yes", "KbdInteractiveAuthentication no", "PubkeyAuthentication no",
                    $"AllowUsers {User}", "Subsystem sftp internal-sftp", "ForceCommand internal-sftp",
                    "AllowTcpForwarding no", "X11Forwarding no", "") );
                // -D keeps sshd in the foreground so the Process object tracks it, and -e sends
                // its log to standard error, which the wait loop shows if it exits.
                var sshd = Start($"/usr/sbin/sshd -D -e -f {Folder}/sshd_config");
                var until = DateTime.Now.AddSeconds(20);
                // Polls every 100 ms for up to 20 seconds and fails early, with sshd's error
                // output, if the process has already exited.
                while (!CanConnect(SftpPort))
                {
                    Assert.True(DateTime.Now < until && !sshd.HasExited, "sshd did not start: " + (sshd.HasExited ? sshd.StandardError.ReadToEnd() : ""));
                    System.Threading.Thread.Sleep(100);
                }
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// The local root of the FTP server started on that folder; tests read uploaded files
        /// straight from it.
        /// </summary>
        public string Ftp(string folder) => Path.Combine(Folder, folder);

        /// <summary>
        /// The script gets the root, the user, the password and, for TLS, the certificate and key
        /// paths. Its first output line is awaited for 20 seconds, and the second space-separated
        /// word is the port: a line "listening 40123" gives 40123.
        /// </summary>
        private int StartFtp(string folder, params string[] certificate)
        {
            Directory.CreateDirectory(Ftp(folder));
            var script = Path.GetFullPath(Path.Combine(TestDatabase.BinFolder, "..", "scripts", "ftp-server.py"));
            var server = Start($"/usr/bin/python3 {script} {Ftp(folder)} {User} {Password} {string.Join(" ", certificate)}");
            var line = server.StandardOutput.ReadLineAsync();
            Assert.True(line.Wait(20000) && line.Result != null, "the FTP server did not start: " + (server.HasExited ? server.StandardError.ReadToEnd() : ""));
            return int.Parse(line.Result.Split(' ')[1]);
        }

        // Each server lives at most half an hour, even if the test run ends without Dispose.
        private Process Start(string command)
        {
            var process = Process.Start(new ProcessStartInfo("timeout", "1800 " + command)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Registered before it is returned, so Dispose reaches it even if the caller then
            // fails.
            m_servers.Add(process);
            return process;
        }

        /// <summary>
        /// Runs a command to its end and returns the exit code; with check, a non-zero code fails
        /// the test with the command and its error output.
        /// </summary>
        private static int Run(string file, string arguments, string input = null, bool check = true)
        {
            using (var process = Process.Start(new ProcessStartInfo(file, arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            }))
            {
                process.StandardInput.Write(input ?? "");
                // Closing standard input gives the child the end of its input, so commands that
                // read it, such as chpasswd, can finish.
                process.StandardInput.Close();
                // Standard error is read in the background while standard output is read here, so
                // neither full pipe can block the child.
                var error = process.StandardError.ReadToEndAsync();
                process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), file + " did not end");
                Assert.True(!check || process.ExitCode == 0, $"{file} {arguments}: {error.Result}");
                return process.ExitCode;
            }
        }

        private static int FreePort()
        {
            // Binding port 0 makes the system choose a free port; the listener is stopped at once
            // so sshd can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static bool CanConnect(int port)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    // A completed TCP connect means the server listens; a refused one raises
                    // SocketException and counts as not ready.
                    client.Connect(IPAddress.Loopback, port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            // Only processes still running are stopped; after 10 seconds without an exit, Kill
            // ends the timeout process.
            foreach (var server in m_servers.Where(s => !s.HasExited))
            {
                // timeout hands TERM on to the server.
                Run("kill", "-TERM " + server.Id, check: false);
                if (!server.WaitForExit(10000))
                    server.Kill();
            }
            // Locking the account leaves the password set here unusable between runs; check: false
            // also covers a fixture that failed before the user existed.
            Run("usermod", "-L " + User, check: false);
        }

        private class TestBootstrapper : Bootstrapper
        {
            public TestBootstrapper(IUnityContainer parentContainer) : base(parentContainer)
            {
            }

            // The program's catalog looks beside the entry assembly, which the test runner has not; here it looks in
            // the program's folder with the Bootstrapper's pattern.
            protected override IModuleCatalog CreateModuleCatalog()
            {
                // The pattern takes file names that start with "ts_" and end in ".dll", such as
                // the module assembly checked in Module_LoadsThroughTheCatalog.
                return new Core.Composite.CustomModuleCatalog(ContainerExtension) { ModulePath = TestDatabase.BinFolder, FilePattern = @"^ts_([^\.]+\.)+dll$" };
            }
        }
    }

    public class FileTransferTests : IClassFixture<FileTransferServers>
    {
        private readonly FileTransferServers m_servers;

        /// <summary>
        /// xUnit builds the test class for every test but shares the fixture, so each test starts
        /// with no stored certificate decision, the answer No and no recorded questions.
        /// </summary>
        public FileTransferTests(FileTransferServers servers)
        {
            m_servers = servers;
            Trust(null);
            m_servers.Messages.Answer = MessageServiceResult.No;
            m_servers.Messages.Messages.Clear();
        }

        // The decision on the test certificate, as the program keeps it in its global settings.
        private void Trust(bool? trusted)
        {
            var certificate = new X509Certificate2(Path.Combine(m_servers.Folder, "cert.pem"));
            // True or false is a stored decision that the program follows without asking; null
            // leaves it open, and the refusal test expects exactly one question then.
            m_servers.Locator.GetInstance<ISettingsService>().SetGlobalSettings("TrustedCertificate." + certificate.Thumbprint, trusted);
        }

        private IFileTransferProvider Provider(string id) => m_servers.Locator.GetInstance<IFileTransferProvider>(id);

        /// <summary>
        /// The password is stored encrypted through ts_Crypto; passing another password lets a test
        /// try a wrong login.
        /// </summary>
        private FileTransferSettings Settings(string server, string password = null) => new FileTransferSettings
        {
            Server = server,
            UserName = FileTransferServers.User,
            Password = ts_Crypto.Encrypt(password ?? m_servers.Password)
        };

        /// <summary>
        /// Connects, uploads into a new directory, checks, downloads, sets the working directories, deletes and
        /// disconnects.
        /// </summary>
        private void RoundTrip(IFileTransferProvider provider, FileTransferSettings settings, string remoteRoot, string localRoot, Func<string> workingDirectory = null)
        {
            var local = Path.Combine(m_servers.Folder, Guid.NewGuid().ToString("N"));
            // The file has a unique name, and its text names the provider, so the content checks
            // prove this provider's transfer.
            File.WriteAllText(local, "Dienstplan " + provider.Id);
            using (var client = provider.CreateClient(settings))
            {
                client.Connect();
                Assert.True(client.IsConnected());
                client.CreateDirectoryIfNotExists(remoteRoot + "/plans");
                // Called twice so that the second call, on an existing directory, must not fail.
                client.CreateDirectoryIfNotExists(remoteRoot + "/plans");
                Assert.True(client.DirectoryExists(remoteRoot + "/plans"));
                Assert.False(client.DirectoryExists(remoteRoot + "/none"));

                // Backslashes and the missing 2024 directory are given on purpose: the checks
                // expect slash paths and parent directories created by the upload.
                client.UploadFile(local, remoteRoot + "\\plans\\2024\\plan.txt");
                Assert.True(client.FileExists(remoteRoot + "/plans/2024/plan.txt"));
                // Read from the server's own disk under localRoot, not through the client.
                Assert.Equal("Dienstplan " + provider.Id, File.ReadAllText(localRoot + "/plans/2024/plan.txt"));
                client.DownloadFile(local + ".back", remoteRoot + "/plans/2024/plan.txt");
                Assert.Equal("Dienstplan " + provider.Id, File.ReadAllText(local + ".back"));

                // Only providers that expose their library client pass a getter; for FTP the empty
                // root makes the expected directory "/plans/2024".
                client.SetWorkingDirectory(remoteRoot + "/plans/2024");
                if (workingDirectory != null)
                    Assert.Equal(remoteRoot + "/plans/2024", workingDirectory());
                client.SetRootAsWorkingDirectory();
                if (workingDirectory != null)
                    Assert.Equal("/", workingDirectory());
                client.DeleteFileIfExists(remoteRoot + "/plans/2024/plan.txt");
                // The second delete hits a file that is already gone and must not throw.
                client.DeleteFileIfExists(remoteRoot + "/plans/2024/plan.txt");
                Assert.False(client.FileExists(remoteRoot + "/plans/2024/plan.txt"));
                client.Disconnect();
                Assert.False(client.IsConnected());
            }
        }

        [Fact]
        public void Module_LoadsThroughTheCatalogAndRegistersTheProvidersAndTheClientFactory()
        {
            // Single fails if the module type appears in the catalog zero or several times.
            var module = Dependency.Resolve<IModuleCatalog>().Modules.Single(m => m.ModuleType == typeof(CoreFileTransferModule));
            Assert.Equal(ModuleState.Initialized, module.State);
            Assert.Equal("TS_Core.FileTransfer.dll", Path.GetFileName(module.AssemblyFile));
            // Two resolutions giving one instance shows the factory is registered as a single
            // shared instance.
            Assert.Same(m_servers.Locator.GetInstance<IFtpClientFactory>(), m_servers.Locator.GetInstance<IFtpClientFactory>());
            // ToDictionary throws on a repeated Id, so this also checks that the four providers
            // have distinct ids.
            var providers = m_servers.Locator.GetAllInstances<IFileTransferProvider>().ToDictionary(p => p.Id, p => p.GetType());
            Assert.Equal(typeof(FtpFileTransferProvider), providers[FtpFileTransferProvider.FileTransferProviderId]);
            Assert.Equal(typeof(FtpWithExplicitEncryptionFileTransferProvider), providers[FtpWithExplicitEncryptionFileTransferProvider.FileTransferProviderId]);
            Assert.Equal(typeof(FtpWithAutoEncryptionFileTransferProvider), providers[FtpWithAutoEncryptionFileTransferProvider.FileTransferProviderId]);
            Assert.Equal(typeof(SftpFileTransferProvider), providers[SftpFileTransferProvider.FileTransferProviderId]);
            Assert.Equal("FTP", Provider(FtpFileTransferProvider.FileTransferProviderId).Name);
        }

        [Fact]
        public void Ftp_TransfersFiles()
        {
            // Resolved from the container so its constructor gets the factory, the certificate
            // storage and the callback the module registered.
            var provider = m_servers.Locator.GetInstance<CapturingFtpProvider>();
            // The empty remote root maps onto the server's "ftp" folder, and a server given
            // without a scheme must still work.
            RoundTrip(provider, Settings("127.0.0.1:" + m_servers.FtpPort), "", m_servers.Ftp("ftp"), () => provider.FtpClient.GetWorkingDirectory());
        }

        [Fact]
        public void FtpWithExplicitEncryption_AsksTheUserAboutTheTestCertificate()
        {
            // With Yes the program accepts the unknown certificate; the question may come more
            // than once, so every recorded message must match.
            m_servers.Messages.Answer = MessageServiceResult.Yes;
            RoundTrip(Provider(FtpWithExplicitEncryptionFileTransferProvider.FileTransferProviderId), Settings("ftp://127.0.0.1:" + m_servers.FtpsPort), "/explicit", m_servers.Ftp("ftps") + "/explicit");
            Assert.NotEmpty(m_servers.Messages.Messages);
            Assert.All(m_servers.Messages.Messages, m => Assert.Equal("question: The certificate \"CN=127.0.0.1\" of the server is not valid (RemoteCertificateChainErrors). Accept it anyway?", m));
        }

        [Fact]
        public void FtpWithAutoEncryption_UsesTLSWithATrustedCertificateWithoutAsking()
        {
            // A stored true decision lets TLS go ahead with no question asked.
            Trust(true);
            RoundTrip(Provider(FtpWithAutoEncryptionFileTransferProvider.FileTransferProviderId), Settings("127.0.0.1:" + m_servers.FtpsPort), "/auto", m_servers.Ftp("ftps") + "/auto");
            Assert.Empty(m_servers.Messages.Messages);
        }

        [Fact]
        public void FtpWithEncryption_RefusesACertificateThatIsRefused()
        {
            var provider = Provider(FtpWithExplicitEncryptionFileTransferProvider.FileTransferProviderId);
            // With a stored refusal, connecting fails and no question is asked.
            Trust(false);
            using (var client = provider.CreateClient(Settings("127.0.0.1:" + m_servers.FtpsPort)))
                Assert.ThrowsAny<Exception>(() => client.Connect());
            Assert.Empty(m_servers.Messages.Messages);

            // With no decision and the constructor's answer No, the one question is refused; the
            // innermost exception carries the server's certificate, and the client stays
            // disconnected.
            Trust(null);
            using (var client = provider.CreateClient(Settings("127.0.0.1:" + m_servers.FtpsPort)))
            {
                var exception = Assert.ThrowsAny<Exception>(() => client.Connect());
                while (exception.InnerException != null)
                    exception = exception.InnerException;
                Assert.Equal("CN=127.0.0.1", Assert.IsType<InvalidCertificateException>(exception).Certificate.Subject);
                Assert.Single(m_servers.Messages.Messages);
                Assert.False(client.IsConnected());
            }
        }

        [Fact]
        public void Sftp_TransfersFilesAndRefusesAWrongPassword()
        {
            var provider = new CapturingSftpProvider();
            var root = Path.Combine(m_servers.Folder, "sftp");
            // sshd runs internal-sftp without a chroot, so remote paths are real file system paths
            // and the same root serves as the remote and the local root.
            RoundTrip(provider, Settings("sftp://127.0.0.1:" + m_servers.SftpPort), root, root, () => provider.SftpClient.WorkingDirectory);
            using (var client = provider.CreateClient(Settings("127.0.0.1:" + m_servers.SftpPort, "wrong")))
                Assert.Throws<Renci.SshNet.Common.SshAuthenticationException>(() => client.Connect());
        }

        [Fact]
        public void FileTransferTools_ParsesTheServerStrings()
        {
            // A scheme without a port gives 21, host:port keeps its port, and a bare host gives 0;
            // null gives an empty host. Two colons or a port that is not a number raise
            // ArgumentException.
            Assert.Equal(("example.org", 2121), FileTransferTools.GetHostAndPort("ftps://example.org:2121"));
            Assert.Equal(("example.org", 21), FileTransferTools.GetHostAndPort("ftp://example.org"));
            Assert.Equal(("example.org", 2222), FileTransferTools.GetHostAndPort("example.org:2222"));
            Assert.Equal(("example.org", 0), FileTransferTools.GetHostAndPort("example.org"));
            Assert.Equal((string.Empty, 0), FileTransferTools.GetHostAndPort(null));
            Assert.Contains("host:port", Assert.Throws<ArgumentException>(() => FileTransferTools.GetHostAndPort("a:1:2")).Message);
            Assert.Contains("not a number", Assert.Throws<ArgumentException>(() => FileTransferTools.GetHostAndPort("a:b")).Message);
            // Backslashes become slashes and a leading "/" is added.
            Assert.Equal("/plans/2024/plan.txt", FileTransferTools.GetRemotePath("plans\\2024\\plan.txt"));
        }

        private class CapturingFtpProvider : FtpFileTransferProvider
        {
            public IFtpClient FtpClient;

            public CapturingFtpProvider(IFtpClientFactory factory, ITrustedCertificateStorageService certificateStorageService, IInvalidCertificateCallback invalidCertificateCallback) : base(factory, certificateStorageService, invalidCertificateCallback)
            {
            }

            protected override IFtpClient CreateFtpClient(FtpConnectionSettings connectionSettings)
            {
                // Keeps the client it creates so a test can read its working directory or proxy.
                return FtpClient = base.CreateFtpClient(connectionSettings);
            }
        }

        private class CapturingSftpProvider : SftpFileTransferProvider
        {
            public ConnectionInfo ConnectionInfo;
            public SftpClient SftpClient;

            protected override SftpClient CreateSftpClient(ConnectionInfo connectionInfo)
            {
                // Keeps the ConnectionInfo and the client it creates so a test can read their
                // values.
                return SftpClient = base.CreateSftpClient(ConnectionInfo = connectionInfo);
            }
        }

        [Fact]
        public void ProxySettings_MapToTheProxyKindsOfFluentFtpAndSshNet()
        {
            var settings = Settings("files.example.org");
            settings.ProxyServer = "proxy.example.org:3128";
            settings.ProxyUser = "proxyuser";
            settings.ProxyPassword = ts_Crypto.Encrypt("proxypassword");
            var ftp = m_servers.Locator.GetInstance<CapturingFtpProvider>();

            settings.ProxyType = ProxyType.Http11;
            ftp.CreateClient(settings);
            // The proxy values sit in a non-public property of FtpClientProxy, read through
            // reflection; the password checked is the decrypted one, and Host stays the target
            // server.
            var proxy = (ProxyInfo)typeof(FtpClientProxy).GetProperty("Proxy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Assert.IsType<FtpClientHttp11Proxy>(ftp.FtpClient));
            Assert.Equal(("proxy.example.org", 3128, "proxyuser", "proxypassword"), (proxy.Host, proxy.Port, proxy.Credentials.UserName, proxy.Credentials.Password));
            Assert.Equal("files.example.org", ftp.FtpClient.Host);
            ftp.FtpClient.Dispose();
            settings.ProxyType = ProxyType.UserAtHost;
            ftp.CreateClient(settings).Dispose();
            Assert.IsType<FtpClientUserAtHostProxy>(ftp.FtpClient);
            settings.ProxyType = ProxyType.Socks5;
            // The FTP provider has no mapping for Socks5 and raises UnexpectedEnumValueException.
            Assert.Throws<UnexpectedEnumValueException>(() => ftp.CreateClient(settings));

            var sftp = new CapturingSftpProvider();
            sftp.CreateClient(settings).Dispose();
            var info = sftp.ConnectionInfo;
            // "files.example.org" has no port and parses to 0; the SFTP client then gets port 22.
            Assert.Equal((ProxyTypes.Socks5, "proxy.example.org", 3128, "proxyuser", "proxypassword", 22), (info.ProxyType, info.ProxyHost, info.ProxyPort, info.ProxyUsername, info.ProxyPassword, info.Port));
            settings.ProxyType = ProxyType.UserAtHost;
            // UserAtHost has no SSH.NET counterpart and raises UnexpectedEnumValueException.
            Assert.Throws<UnexpectedEnumValueException>(() => sftp.CreateClient(settings));
        }
    }
}
