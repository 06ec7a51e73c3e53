/*
 * Static helpers that turn user-entered server strings and local-style paths into the forms the
 * FTP and SFTP clients use: a host and port pair, and forward-slash paths rooted at '/'.
 */
using System;
using System.IO;
using Jalbeno.Core.FileTransfer.Properties;

namespace Jalbeno.Core.FileTransfer
{
	public static class FileTransferTools
    {
        public static (string Host, int Port) GetHostAndPort(string server)
        {
			if (string.IsNullOrEmpty(server))
				return (string.Empty, 0);

            string host;
            int port;

            if (server.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase) 
				|| server.StartsWith("ftps://", StringComparison.OrdinalIgnoreCase)
				|| server.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
				|| server.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
				|| server.StartsWith("sftp://", StringComparison.OrdinalIgnoreCase))
			{
				var ftpUri = new Uri(server);
				return (ftpUri.Host, ftpUri.Port < 0 ? 0 : ftpUri.Port);
            }

	        // Bare form: "host:2121" gives ("host", 2121) and "host" gives port 0. More than one
	        // colon, or a non-numeric port, throws ArgumentException.
	        if (server.Contains(":"))
	        {
		        string[] hostAndPort = server.Split(':');
		        if (hostAndPort.Length != 2)
			        throw new ArgumentException(Resources.FileTransferTools_GetHostAndPort_InvalidHostPortFormat, nameof(server));
		        host = hostAndPort[0];
		        if (!int.TryParse(hostAndPort[1], out port))
			        throw new ArgumentException(Resources.FileTransferTools_GetHostAndPort_InvalidPort, nameof(server));
	        }
	        else
	        {
		        host = server;
		        port = 0;
	        }
			
	        return (host, port);
        }

		public static string GetRemoteDirectoryName(string remoteFilePath)
		{
			if (string.IsNullOrEmpty(remoteFilePath))
				return remoteFilePath;

			// Path.GetDirectoryName may return backslashes, so the result is normalised again;
			// "/a/b/c.txt" ends as "/a/b".
			var directoryName = Path.GetDirectoryName(remoteFilePath);
			var remoteDirectoryName = GetRemotePath(directoryName);
			return remoteDirectoryName;
		}

		public static string GetRemotePath(string filePath)
		{
			if (string.IsNullOrEmpty(filePath))
				return filePath;

			// For example, "dir\file.txt" becomes "/dir/file.txt"; null and empty input were
			// returned unchanged above.
			var remotePath = filePath.Replace('\\', '/');
			if (!remotePath.StartsWith("/"))
				remotePath = "/" + remotePath;
			return remotePath;
		}
	}
}
