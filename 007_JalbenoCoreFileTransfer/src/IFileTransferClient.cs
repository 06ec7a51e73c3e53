/*
 * Declares a disposable client for a remote file store. It connects and disconnects, checks,
 * uploads, downloads and deletes files, and creates and switches working directories.
 */
using System;

namespace Jalbeno.Core.FileTransfer
{
	public interface IFileTransferClient : IDisposable
	{
		void Connect();

		void Disconnect();

		bool IsConnected();

		bool FileExists(string filePath);

		void DeleteFileIfExists(string filePath);

		void UploadFile(string localFilePath, string remoteFilePath);

		void DownloadFile(string localFilePath, string remoteFilePath);

		bool DirectoryExists(string directoryPath);

		void CreateDirectoryIfNotExists(string directoryPath);

		void SetWorkingDirectory(string directoryPath);

		void SetRootAsWorkingDirectory();
	}
}
