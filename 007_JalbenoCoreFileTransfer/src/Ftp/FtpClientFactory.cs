/*
 * Builds and configures FluentFTP clients from FtpConnectionSettings. CreateClient chooses the
 * client class from the proxy type, then ConfigureFtpClient sets host, port, login and encryption
 * mode on whichever client was built. Server and proxy strings are split with
 * FileTransferTools.GetHostAndPort. Both passwords pass through ts_Crypto.Decrypt before being
 * wrapped in a NetworkCredential.
 */
using System.Net;
using FluentFTP;
using FluentFTP.Proxy;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FileTransfer.Ftp
{
	public class FtpClientFactory : IFtpClientFactory
	{
		public IFtpClient CreateClient(FtpConnectionSettings connectionSettings)
		{
			IFtpClient ftpClient;
			// Http11 and UserAtHost get the matching FluentFTP proxy client; None, and any other
			// value, falls through to a direct FtpClient.
			if (connectionSettings.ProxyType is FtpProxyType.Http11)
			{
				ftpClient = new FtpClientHttp11Proxy(GetProxyInfo(connectionSettings));
			}
			else if (connectionSettings.ProxyType is FtpProxyType.UserAtHost)
			{
				ftpClient = new FtpClientUserAtHostProxy(GetProxyInfo(connectionSettings));
			}
			else
            {
				ftpClient = new FtpClient();
            }
			ConfigureFtpClient(ftpClient, connectionSettings);
			return ftpClient;
			
		}


		private static ProxyInfo GetProxyInfo(FtpConnectionSettings settings)
		{
			var (host, port) = FileTransferTools.GetHostAndPort(settings.ProxyServer);
			var proxySettings = new ProxyInfo{Host=host, Port=port};
			// Proxy credentials are attached only when a proxy user name is given.
			if (!string.IsNullOrEmpty(settings.ProxyUser))
				proxySettings.Credentials = new NetworkCredential(settings.ProxyUser, ts_Crypto.Decrypt(settings.ProxyPassword));
			return proxySettings;
		}

		private static void ConfigureFtpClient(IFtpClient ftpClient, FtpConnectionSettings connectionSettings)
		{
			var (host, port) = FileTransferTools.GetHostAndPort(connectionSettings.Server);
			ftpClient.Host = host;
			ftpClient.Port = port;
			// The same rule applies to the server login: an empty user leaves Credentials
			// untouched.
			if (!string.IsNullOrEmpty(connectionSettings.User))
				ftpClient.Credentials = new NetworkCredential(connectionSettings.User, ts_Crypto.Decrypt(connectionSettings.Password));

			ftpClient.EncryptionMode = ConvertEncryptionMode(connectionSettings.EncryptionMode);
		}

		private static FluentFTP.FtpEncryptionMode ConvertEncryptionMode(FileTransfer.Ftp.FtpEncryptionMode encryptionMode)
		{
			// Maps each of the four local modes to the FluentFTP mode of the same name; any other
			// value throws.
			switch (encryptionMode)
			{
				case FileTransfer.Ftp.FtpEncryptionMode.None: return FluentFTP.FtpEncryptionMode.None;
				case FileTransfer.Ftp.FtpEncryptionMode.Implicit: return FluentFTP.FtpEncryptionMode.Implicit;
				case FileTransfer.Ftp.FtpEncryptionMode.Explicit: return FluentFTP.FtpEncryptionMode.Explicit;
				case FileTransfer.Ftp.FtpEncryptionMode.Auto: return FluentFTP.FtpEncryptionMode.Auto;
				default:
					throw UnexpectedEnumValueException.Build(encryptionMode);
			}
		}
	}
}
