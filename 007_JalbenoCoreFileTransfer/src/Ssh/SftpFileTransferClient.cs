/*
 * Adapts an SSH.NET SftpClient to IFileTransferClient. As in the FTP client, each public method
 * normalises its path with FileTransferTools.GetRemotePath, and private Impl helpers reuse the
 * normalised value. UploadFile builds the remote parent directories itself before streaming the
 * local file.
 */
using System;
using System.IO;
using Renci.SshNet;

namespace Jalbeno.Core.FileTransfer.Ssh
{
	public class SftpFileTransferClient:IFileTransferClient
	{
        protected SftpClient SftpClient { get; }

        public SftpFileTransferClient(SftpClient sftpClient)
		{
			this.SftpClient = sftpClient;
		}

		public void Connect()
		{
			SftpClient.Connect();
		}

		public void Disconnect()
		{
			SftpClient.Disconnect();
		}

		public void Dispose()
		{
			SftpClient?.Dispose();
		}

        public bool FileExists(string filePath)
        {
            filePath = FileTransferTools.GetRemotePath(filePath);
            return FileExistsImpl(filePath);
        }

		private bool FileExistsImpl(string filePath)
		{
			// The same Exists call serves both files and directories.
			return SftpClient.Exists(filePath);
        }

        public void DeleteFileIfExists(string filePath)
        {
            filePath = FileTransferTools.GetRemotePath(filePath);
            if (FileExistsImpl(filePath))
                SftpClient.DeleteFile(filePath);
        }

        public void UploadFile(string localFilePath, string remoteFilePath)
        {
            remoteFilePath = FileTransferTools.GetRemotePath(remoteFilePath);

			var remoteDirectory = FileTransferTools.GetRemoteDirectoryName(remoteFilePath);
			// Parent directories are created before the upload, matching the FTP client's
			// createRemoteDir behaviour.
			CreateDirectoryIfNotExistsImpl(remoteDirectory);

			// FileMode.Open requires the local file to exist. The stream is closed when the upload
			// ends, and the true argument allows overwriting an existing remote file.
			using (var fileStream = new FileStream(localFilePath, FileMode.Open))
			{
				SftpClient.UploadFile(fileStream, remoteFilePath, true);
			}
		}

        public bool DirectoryExists(string directoryPath)
        {
            directoryPath = FileTransferTools.GetRemotePath(directoryPath);
            return DirectoryExistsImpl(directoryPath);
        }

		private bool DirectoryExistsImpl(string directoryPath)
		{
			return SftpClient.Exists(directoryPath);
        }

		public void CreateDirectoryIfNotExists(string directoryPath)
		{
			directoryPath = FileTransferTools.GetRemotePath(directoryPath);
			CreateDirectoryIfNotExistsImpl(directoryPath);
		}

		private void CreateDirectoryIfNotExistsImpl(string directoryPath)
		{
			if (DirectoryExistsImpl(directoryPath))
				return;

			// Walks the path one segment at a time, appending each to a growing prefix with a
			// trailing slash, so every parent is checked and created before its child.
			string[] directories = directoryPath.Split('/');
			string directory = "/";
			foreach (string dir in directories)
			{
				directory += dir + "/";
				if (!DirectoryExistsImpl(directory))
					SftpClient.CreateDirectory(directory);
			}
		}

		public void DownloadFile(string localFilePath, string remoteFilePath)
		{
			remoteFilePath = FileTransferTools.GetRemotePath(remoteFilePath);
			// File.Create creates or truncates the local file before any data arrives.
			using (var stream = File.Create(localFilePath))
			{
				SftpClient.DownloadFile(remoteFilePath, stream);
			}
		}

        public bool IsConnected()
        {
            return SftpClient.IsConnected;
        }

        public void SetWorkingDirectory(string directoryPath)
        {
            directoryPath = FileTransferTools.GetRemotePath(directoryPath);
            SftpClient.ChangeDirectory(directoryPath);
        }

		public void SetRootAsWorkingDirectory()
		{
			SetWorkingDirectory(string.Empty);
		}
	}
}
