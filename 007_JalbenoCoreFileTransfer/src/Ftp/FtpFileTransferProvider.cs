/*
 * Plain FTP provider. It turns generic FileTransferSettings into FtpConnectionSettings, has the
 * factory build a FluentFTP client, hooks certificate validation and wraps the client in
 * FtpFileTransferClient. Encryption is set to None here; the explicit and auto subclasses change
 * it by overriding CreateFtpClient, while certificate handling stays in this class. A certificate
 * with policy errors is judged first by the trusted-certificate store and then, if the store gives
 * no verdict, by the invalid-certificate callback.
 */
using System.Security.Cryptography.X509Certificates;
using FluentFTP;
using FluentFTP.Proxy;
using Jalbeno.Core.Certificates;
using Jalbeno.Core.FileTransfer.Properties;
using Jalbeno.Core.Services;
using Jalbeno.DataClasses.FileTransfer;

namespace Jalbeno.Core.FileTransfer.Ftp
{
	public class FtpFileTransferProvider:IFileTransferProvider
	{
		private readonly IFtpClientFactory m_ftpClientFactory;
		private readonly ITrustedCertificateStorageService m_certificateStorageService;
		private readonly IInvalidCertificateCallback m_invalidCertificateCallback;
		public static readonly string FileTransferProviderId = "FtpFileTransferProvider";

		public FtpFileTransferProvider(IFtpClientFactory ftpClientFactory, ITrustedCertificateStorageService certificateStorageService, IInvalidCertificateCallback invalidCertificateCallback)
		{
			m_ftpClientFactory = ftpClientFactory;
			m_certificateStorageService = certificateStorageService;
			m_invalidCertificateCallback = invalidCertificateCallback;
		}

		public virtual string Name => Resources.FtpFileTransferProvider_Name;

		public virtual string Id => FileTransferProviderId;

		public virtual IFileTransferClient CreateClient(FileTransferSettings settings)
		{
			var ftpSettings = GetFtpConnectionSettings(settings);
			var ftpClient = CreateFtpClient(ftpSettings);
			// Subscribing after CreateFtpClient means clients built by subclasses get the same
			// certificate check.
			ftpClient.ValidateCertificate += FtpClientOnValidateCertificate;
			return new FtpFileTransferClient(ftpClient);
		}

		private void FtpClientOnValidateCertificate(FtpClient control, FtpSslValidationEventArgs e)
		{
			var rawCertData = e.Certificate.GetRawCertDataString();
			// Decision order: no policy errors accepts. Otherwise a stored true or false verdict
			// decides. With no verdict, the callback may accept, and a refusal throws the
			// InvalidCertificateException from the handler.
			if (e.PolicyErrors == System.Net.Security.SslPolicyErrors.None)
			{
				e.Accept = true;
				return;
			}
			var x509Certificate = new X509Certificate2(e.Certificate);
			var isTrustedCertificate = m_certificateStorageService.IsTrustedCertificate(x509Certificate);
			if (isTrustedCertificate is bool isTrustedCertBool)
			{
				e.Accept = isTrustedCertBool;
				return;
			}
			var ex = new InvalidCertificateException(e.PolicyErrors, x509Certificate, e.Chain);
			if (m_invalidCertificateCallback.Invoke(ex))
			{
				e.Accept = true;
				return;
			}
			throw ex;
		}

		private FtpConnectionSettings GetFtpConnectionSettings(FileTransferSettings settings)
		{
			// Only None, Http11 and UserAtHost map to FTP proxy types, matching
			// SupportedProxyTypes; any other ProxyType throws.
			FtpProxyType GetFtpProxyType()
			{
				switch (settings.ProxyType)
				{
					case ProxyType.None: return FtpProxyType.None;
					case ProxyType.Http11: return FtpProxyType.Http11;
					case ProxyType.UserAtHost: return FtpProxyType.UserAtHost;
					default:
						throw UnexpectedEnumValueException.Build(settings.ProxyType);
				}
			}

			// Passwords are copied still encrypted; FtpClientFactory decrypts them.
			var connectionSettings = new FtpConnectionSettings
			{
				User = settings.UserName,
				ProxyType = GetFtpProxyType(),
				Password = settings.Password,
				ProxyServer = settings.ProxyServer,
				Server = settings.Server,
				ProxyPassword = settings.ProxyPassword,
				ProxyUser = settings.ProxyUser,
				EncryptionMode = FtpEncryptionMode.None,
			};

			return connectionSettings;
		}

		protected virtual IFtpClient CreateFtpClient(FtpConnectionSettings connectionSettings)
		{
			return m_ftpClientFactory.CreateClient(connectionSettings);
		}

		public virtual ProxyType[] SupportedProxyTypes => new[]{ProxyType.None, ProxyType.Http11, ProxyType.UserAtHost};
	}
}
