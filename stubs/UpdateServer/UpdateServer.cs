// Stands in for the update service of the larger program (the server side of 023's IUpdateService), which cannot be
// had here: a WCF ServiceHost with BasicHttpBinding that offers the files of one folder as the given version.
// Usage: mono UpdateServer.exe FOLDER VERSION http://127.0.0.1:PORT/UpdateService.svc
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using Jalbeno.WCF.UpdateService.Contracts.DataContracts;
using Jalbeno.WCF.UpdateService.Contracts.MessageContracts;
using Jalbeno.WCF.UpdateService.Contracts.ServiceContracts;

namespace Jalbeno.Stubs.UpdateServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class FolderUpdateService : IUpdateService
    {
        private readonly string m_folder;
        private readonly string m_version;

        public FolderUpdateService(string folder, string version)
        {
            m_folder = Path.GetFullPath(folder);
            m_version = version;
        }

        public static ServiceHost Start(string folder, string version, string url)
        {
            var host = new ServiceHost(new FolderUpdateService(folder, version));
            host.AddServiceEndpoint(typeof(IUpdateService), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, url);
            host.Open();
            return host;
        }

        public GetUpdateVersionResponse GetUpdateVersion()
        {
            return new GetUpdateVersionResponse { UpdateVersion = m_version };
        }

        public GetUpdateFileResponse GetUpdateFile(GetUpdateFileRequest request)
        {
            var path = PathOf(request.FileName);
            if (path == null || !File.Exists(path))
            {
                throw new FaultException<FileNotFoundException>(new FileNotFoundException("No such update file.", request.FileName), "No such update file: " + request.FileName);
            }
            return new GetUpdateFileResponse { FileSizeBytes = new FileInfo(path).Length, FileByteStream = File.OpenRead(path) };
        }

        public VerifyUpdateFilesResponse VerifyUpdateFiles(VerifyUpdateFilesRequest request)
        {
            var files = request.UpdateFiles ?? new List<VerifyUpdateFileInfo>();
            var verified = files.Where(f => PathOf(f.FileName) is string path && File.Exists(path) && Hash(path).Equals(f.Sha256Hash, StringComparison.OrdinalIgnoreCase))
                                .Select(f => f.FileName).ToList();
            return new VerifyUpdateFilesResponse { VerifiedFiles = verified, Success = files.All(f => f.IsOptional || verified.Contains(f.FileName)) };
        }

        /// <summary>
        /// The full path of a file in the folder; null for a name that leads out of it.
        /// </summary>
        private string PathOf(string fileName)
        {
            var path = Path.GetFullPath(Path.Combine(m_folder, fileName ?? string.Empty));
            return path.StartsWith(m_folder + Path.DirectorySeparatorChar) ? path : null;
        }

        private static string Hash(string path)
        {
            using (var sha = SHA256.Create())
            using (var stream = File.OpenRead(path))
            {
                return BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", string.Empty);
            }
        }

        private static void Main(string[] args)
        {
            using (var host = Start(args[0], args[1], args[2]))
            {
                Console.WriteLine("Update server for {0} (version {1}) at {2}. Enter ends it.", args[0], args[1], args[2]);
                Console.ReadLine();
            }
        }
    }
}
