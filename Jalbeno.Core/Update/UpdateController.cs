using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading.Tasks;
using Common.Logging;
using Jalbeno.WCF.UpdateService.Contracts.DataContracts;
using Jalbeno.WCF.UpdateService.Contracts.MessageContracts;
using Jalbeno.WCF.UpdateService.Contracts.ServiceContracts;

namespace Jalbeno.Update.Core
{
    public class UpdateControllerConfig
    {
        public string UpdateUrl { get; set; }

        /// <summary>
        /// The folder of the program's files that the update brings up to date.
        /// </summary>
        public string ApplicationFolder { get; set; } = AppDomain.CurrentDomain.BaseDirectory;
    }

    /// <summary>
    /// Brings the program's files up to the version the update service offers.
    /// </summary>
    public class UpdateController
    {
        private static readonly ILog Logger = LogManager.GetLogger<UpdateController>();

        private readonly UpdateControllerConfig m_config;

        private UpdateController(UpdateControllerConfig config)
        {
            m_config = config;
        }

        /// <summary>
        /// Updates only when the service offers a version above the program's assembly version; otherwise the files
        /// are compared on every check.
        /// </summary>
        public bool UseAssemblyVersion { get; set; }

        /// <summary>
        /// 2 and above logs each step.
        /// </summary>
        public int LogLevel { get; set; }

        public static UpdateController Create(UpdateControllerConfig config)
        {
            return new UpdateController(config);
        }

        /// <summary>
        /// Asks the service for its version; for a newer one, the local files that the service does not verify are
        /// downloaded (those it does not have are left), verified in their downloaded form and then put in place of the
        /// old ones.
        /// </summary>
        public void DoUpdate()
        {
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            using (var factory = new ChannelFactory<IUpdateService>(binding, new EndpointAddress(m_config.UpdateUrl)))
            {
                var service = factory.CreateChannel();
                try
                {
                    // Mono's WCF client hands replies to the caller's synchronization context, which on the waiting UI
                    // thread of the start never runs them; so the calls are made on a pool thread.
                    Task.Run(() => DoUpdate(service)).GetAwaiter().GetResult();
                }
                finally
                {
                    ((IClientChannel)service).Abort();
                }
            }
        }

        private void DoUpdate(IUpdateService service)
        {
            var updateVersion = service.GetUpdateVersion().UpdateVersion;
            if (UseAssemblyVersion)
            {
                var version = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
                if (Version.Parse(updateVersion) <= version)
                {
                    Log("Version {0} ist aktuell (Update-Version {1}).", version, updateVersion);
                    return;
                }
            }

            var folder = Path.GetFullPath(m_config.ApplicationFolder);
            var localFiles = Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                                      .Select(f => new VerifyUpdateFileInfo { FileName = f.Substring(folder.Length).TrimStart(Path.DirectorySeparatorChar), Sha256Hash = Hash(f) })
                                      .ToList();
            var verified = service.VerifyUpdateFiles(new VerifyUpdateFilesRequest { UpdateFiles = localFiles }).VerifiedFiles ?? new List<string>();
            var changed = localFiles.Where(f => !verified.Contains(f.FileName)).Select(f => f.FileName).ToList();
            Log("Update auf Version {0}: {1} geänderte Dateien.", updateVersion, changed.Count);
            if (changed.Count == 0)
            {
                return;
            }

            var downloadFolder = Path.Combine(Path.GetTempPath(), "jalbeno-update-" + Guid.NewGuid().ToString("N"));
            try
            {
                var downloaded = new List<VerifyUpdateFileInfo>();
                foreach (var fileName in changed)
                {
                    var target = Path.Combine(downloadFolder, fileName);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    try
                    {
                        using (var response = service.GetUpdateFile(new GetUpdateFileRequest { FileName = fileName }))
                        using (var file = File.Create(target))
                        {
                            response.FileByteStream.CopyTo(file);
                        }
                    }
                    catch (FaultException<FileNotFoundException>)
                    {
                        // a file of this installation only (settings, logs), not one of the update
                        continue;
                    }
                    downloaded.Add(new VerifyUpdateFileInfo { FileName = fileName, Sha256Hash = Hash(target) });
                    Log("{0} geladen.", fileName);
                }
                if (downloaded.Count == 0)
                {
                    return;
                }

                var verification = service.VerifyUpdateFiles(new VerifyUpdateFilesRequest { UpdateFiles = downloaded });
                if (!verification.Success)
                {
                    var failed = downloaded.Select(f => f.FileName).Except(verification.VerifiedFiles ?? new List<string>());
                    throw new InvalidDataException("Update files failed verification: " + string.Join(", ", failed));
                }

                // The old file is removed before the new one is moved in, so a running program keeps the file it has
                // open and uses the new one from its next start.
                foreach (var fileName in downloaded.Select(f => f.FileName))
                {
                    var target = Path.Combine(folder, fileName);
                    File.Delete(target);
                    File.Move(Path.Combine(downloadFolder, fileName), target);
                }
                Log("Update auf Version {0} abgeschlossen.", updateVersion);
            }
            finally
            {
                if (Directory.Exists(downloadFolder))
                {
                    Directory.Delete(downloadFolder, true);
                }
            }
        }

        private void Log(string format, params object[] arguments)
        {
            if (LogLevel >= 2)
            {
                Logger.InfoFormat(format, arguments);
            }
        }

        private static string Hash(string path)
        {
            using (var sha = SHA256.Create())
            using (var stream = File.OpenRead(path))
            {
                return BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", string.Empty);
            }
        }
    }
}
