/*
 * Builds SSH.NET clients for SFTP: CreateClient converts FileTransferSettings into a
 * ConnectionInfo and wraps a new SftpClient in SftpFileTransferClient. The connection info always
 * carries the user name. Password authentication is added only when a user name is present, and a
 * proxy is configured only when ProxyType is not None.
 */
using Jalbeno.Core.FileTransfer.Properties;
using Jalbeno.Core;
using Jalbeno.DataClasses.FileTransfer;
using Jalbeno.Framework.Tools;
using Renci.SshNet;

namespace Jalbeno.Core.FileTransfer.Ssh
{
    public class SftpFileTransferProvider:IFileTransferProvider
    {
        public static readonly string FileTransferProviderId = "SftpFileTransferProvider";
        public virtual string Name => Resources.SftpFileTransferProvider_Name;

        public virtual string Id => FileTransferProviderId;

        public virtual IFileTransferClient CreateClient(FileTransferSettings settings)
		{
            var sftpConnectionSettings = GetSftpConnectionSettings(settings);
            return new SftpFileTransferClient(CreateSftpClient(sftpConnectionSettings));
        }

		private ConnectionInfo GetSftpConnectionSettings(FileTransferSettings settings)
		{
			var (host, port) = FileTransferTools.GetHostAndPort(settings.Server);
			if (port is 0)
				port = 22;
			if (settings.ProxyType == ProxyType.None)
			{
                // With a user name the decrypted password is used; without one, an empty
                // authentication method list is passed.
                if (!string.IsNullOrEmpty(settings.UserName))
                    return new ConnectionInfo(host, port, settings.UserName,
                        new PasswordAuthenticationMethod(settings.UserName, ts_Crypto.Decrypt(settings.Password)));
                else
                    return new ConnectionInfo(host, port, settings.UserName, new AuthenticationMethod[0]);
            }
			// The proxy port is left as parsed, so a proxy given without a port keeps 0.
			var (proxyHost, proxyPort) = FileTransferTools.GetHostAndPort(settings.ProxyServer);

			if (!string.IsNullOrEmpty(settings.UserName))
				return new ConnectionInfo(host, port, settings.UserName, GetProxyType(settings.ProxyType), proxyHost,
					proxyPort, settings.ProxyUser, ts_Crypto.Decrypt(settings.ProxyPassword),
					new PasswordAuthenticationMethod(settings.UserName, ts_Crypto.Decrypt(settings.Password)));
			else
				return new ConnectionInfo(host, port, settings.UserName, GetProxyType(settings.ProxyType), proxyHost,
					proxyPort, settings.ProxyUser, ts_Crypto.Decrypt(settings.ProxyPassword),
					new AuthenticationMethod[0]);
        }

        private static ProxyTypes GetProxyType(ProxyType proxyType)
        {
            // Only SOCKS4, SOCKS5 and HTTP have SSH.NET equivalents here; the FTP-only Http11 and
            // UserAtHost types throw.
            switch (proxyType)
            {
                case ProxyType.None:
					return ProxyTypes.None;
				case ProxyType.Socks4:
					return ProxyTypes.Socks4;
				case ProxyType.Socks5:
					return ProxyTypes.Socks5;
				case ProxyType.Http:
					return ProxyTypes.Http;
				default:
					throw UnexpectedEnumValueException.Build(proxyType);
            }
        }

		protected virtual SftpClient CreateSftpClient(ConnectionInfo connectionInfo)
		{
			return new SftpClient(connectionInfo);
		}
	}
}
