/*
 * Proxy kinds FtpClientFactory understands, each selecting a client class.
 */
namespace Jalbeno.Core.FileTransfer.Ftp
{
	public enum FtpProxyType
	{
		None,
		Http11,
		UserAtHost
	}
}
