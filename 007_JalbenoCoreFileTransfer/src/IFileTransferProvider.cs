/*
 * A named and identified source of file transfer clients built from transfer settings.
 */
using Jalbeno.DataClasses.FileTransfer;

namespace Jalbeno.Core.FileTransfer
{
	public interface IFileTransferProvider
	{
		string Name { get; }

		string Id { get; }

		IFileTransferClient CreateClient(FileTransferSettings settings);
	}
}
