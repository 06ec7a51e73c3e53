/*
 * Registers the file-transfer services with the container: one shared FTP client factory, and four
 * IFileTransferProvider implementations for plain FTP, FTP with explicit encryption, FTP with auto
 * encryption and SFTP, each keyed by its FileTransferProviderId.
 */
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Core.FileTransfer.Ftp;
using Jalbeno.Core.FileTransfer.Ssh;

namespace Jalbeno.Core.FileTransfer
{
	[UsedImplicitly]
	public class CoreFileTransferModule:IModule
	{
		public void RegisterTypes(IContainerRegistry containerRegistry)
		{
			containerRegistry.RegisterSingleton<IFtpClientFactory,FtpClientFactory>();
			// The registration key is the same string the provider's Id property returns, so the
			// key and the Id stay in step.
			containerRegistry.Register<IFileTransferProvider,FtpFileTransferProvider>(FtpFileTransferProvider.FileTransferProviderId);
			containerRegistry.Register<IFileTransferProvider,FtpWithExplicitEncryptionFileTransferProvider>(FtpWithExplicitEncryptionFileTransferProvider.FileTransferProviderId);
			containerRegistry.Register<IFileTransferProvider,FtpWithAutoEncryptionFileTransferProvider>(FtpWithAutoEncryptionFileTransferProvider.FileTransferProviderId);
			containerRegistry.Register<IFileTransferProvider,SftpFileTransferProvider>(SftpFileTransferProvider.FileTransferProviderId);
		}

		public void OnInitialized(IContainerProvider containerProvider)
		{
		}
	}
}
