/*
 * Adapts a FluentFTP IFtpClient to IFileTransferClient. Every public path argument is first
 * normalised by FileTransferTools.GetRemotePath, so callers may pass backslashes or paths without
 * a leading slash. The private Impl helpers then work on the already normalised path. Dispose
 * disposes the wrapped client.
 */
using FluentFTP;

namespace Jalbeno.Core.FileTransfer.Ftp
{
	public class FtpFileTransferClient:IFileTransferClient
	{
		public FtpFileTransferClient(IFtpClient ftpClient)
		{
			this.FtpClient = ftpClient;
		}

		protected IFtpClient FtpClient { get; }

		public void Connect()
		{
			FtpClient.Connect();
		}

		public void Disconnect()
		{
			FtpClient.Disconnect();
		}

		public void Dispose()
		{
			// Skipping an already disposed client makes repeated Dispose calls harmless.
			if (FtpClient != null&& !FtpClient.IsDisposed)
				FtpClient.Dispose();
		}

        public bool FileExists(string filePath)
        {
            filePath = FileTransferTools.GetRemotePath(filePath);
            return FileExistsImpl(filePath);
        }

		private bool FileExistsImpl(string filePath)
		{
			return FtpClient.FileExists(filePath);
		}

        public void DeleteFileIfExists(string filePath)
        {
            filePath = FileTransferTools.GetRemotePath(filePath);
            // Checking first means a missing file is ignored instead of being sent as a delete.
            if (FileExistsImpl(filePath))
                FtpClient.DeleteFile(filePath);
        }

		public void UploadFile(string localFilePath, string remoteFilePath)
		{
            remoteFilePath = FileTransferTools.GetRemotePath(remoteFilePath);
            // createRemoteDir asks FluentFTP to create missing parent directories, so callers need
            // not call CreateDirectoryIfNotExists first.
            FtpClient.UploadFile(localFilePath, remoteFilePath, createRemoteDir: true);
		}

        public bool DirectoryExists(string directoryPath)
        {
            directoryPath = FileTransferTools.GetRemotePath(directoryPath);
            return DirectoryExistsImpl(directoryPath);
        }

		private bool DirectoryExistsImpl(string directoryPath)
        {
			return FtpClient.DirectoryExists(directoryPath);
        }

		public void CreateDirectoryIfNotExists(string directoryPath)
		{
			directoryPath = FileTransferTools.GetRemotePath(directoryPath);
			if (!DirectoryExistsImpl(directoryPath))
				FtpClient.CreateDirectory(directoryPath);
		}

		public void DownloadFile(string localFilePath, string remoteFilePath)
		{
			remoteFilePath = FileTransferTools.GetRemotePath(remoteFilePath);
			FtpClient.DownloadFile(localFilePath, remoteFilePath);
		}

        public bool IsConnected()
        {
            return FtpClient.IsConnected;
        }

        public void SetWorkingDirectory(string directoryPath)
        {
            directoryPath = FileTransferTools.GetRemotePath(directoryPath);
            FtpClient.SetWorkingDirectory(directoryPath);
        }

		public void SetRootAsWorkingDirectory()
		{
			// "/" passes through GetRemotePath unchanged.
			SetWorkingDirectory("/");
		}
	}
}
