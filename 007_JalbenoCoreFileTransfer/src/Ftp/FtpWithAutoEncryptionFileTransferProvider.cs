/*
 * FTP provider variant that forces FluentFTP's Auto encryption mode; everything else, including
 * certificate checks, is inherited from FtpFileTransferProvider.
 */
using FluentFTP;
using Jalbeno.Core.Certificates;
using Jalbeno.Core.FileTransfer.Properties;
using Jalbeno.Core.Services;

namespace Jalbeno.Core.FileTransfer.Ftp
{
	public class FtpWithAutoEncryptionFileTransferProvider : FtpFileTransferProvider
	{
		/// <summary>
		/// Hides the base field so this class registers and reports its own Id.
		/// </summary>
		public static readonly string FileTransferProviderId = "FtpWithAutoEncryptionFileTransferProvider";

		public FtpWithAutoEncryptionFileTransferProvider(IFtpClientFactory ftpClientFactory, ITrustedCertificateStorageService certificateStorageService, IInvalidCertificateCallback invalidCertificateCallback) : base(ftpClientFactory, certificateStorageService, invalidCertificateCallback)
		{
		}

		public override string Name => Resources.FtpWithAutoEncryptionFileTransferProvider_Name;

		public override string Id => FileTransferProviderId;

		protected override IFtpClient CreateFtpClient(FtpConnectionSettings connectionSettings)
		{
			var ftpClient = base.CreateFtpClient(connectionSettings);

			// Replaces the None mode that the base settings carried into the factory.
			ftpClient.EncryptionMode = FluentFTP.FtpEncryptionMode.Auto;

			return ftpClient;
		}
	}

}
