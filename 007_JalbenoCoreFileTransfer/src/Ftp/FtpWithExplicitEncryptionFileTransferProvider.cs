/*
 * FTP provider variant that forces FluentFTP's Explicit encryption mode on each client it creates,
 * reusing the base provider's settings conversion and certificate validation.
 */
using FluentFTP;
using Jalbeno.Core.Certificates;
using Jalbeno.Core.FileTransfer.Properties;
using Jalbeno.Core.Services;

namespace Jalbeno.Core.FileTransfer.Ftp
{
	public class FtpWithExplicitEncryptionFileTransferProvider : FtpFileTransferProvider
	{
		/// <summary>
		/// New static field hiding the base one; the module registers this class under it.
		/// </summary>
		public static readonly string FileTransferProviderId = "FtpWithExplicitEncryptionFileTransferProvider";

		public FtpWithExplicitEncryptionFileTransferProvider(IFtpClientFactory ftpClientFactory, ITrustedCertificateStorageService certificateStorageService, IInvalidCertificateCallback invalidCertificateCallback) : base(ftpClientFactory, certificateStorageService, invalidCertificateCallback)
		{
		}

		public override string Name => Resources.FtpWithExplicitEncryptionFileTransferProvider_Name;
		public override string Id => FileTransferProviderId;
		protected override IFtpClient CreateFtpClient(FtpConnectionSettings connectionSettings)
		{
			var ftpClient = base.CreateFtpClient(connectionSettings);

			// This is set after the factory has configured the client, so it replaces the None
			// mode from the base settings.
			ftpClient.EncryptionMode = FluentFTP.FtpEncryptionMode.Explicit;

			return ftpClient;
		}
	}
}
