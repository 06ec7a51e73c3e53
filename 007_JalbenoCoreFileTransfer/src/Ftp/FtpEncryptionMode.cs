/*
 * Local encryption choices, mapped one to one onto FluentFTP's modes.
 */
namespace Jalbeno.Core.FileTransfer.Ftp
{
	public enum FtpEncryptionMode
	{
		None,
		Implicit,
		Explicit,
		Auto
	}
}
