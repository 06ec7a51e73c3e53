/*
 * Plain data handed to FtpClientFactory; both password properties hold values that the factory
 * decrypts before use.
 */
namespace Jalbeno.Core.FileTransfer.Ftp
{
    public class FtpConnectionSettings
    {
		public string Server { get; set; }
		public string User { get; set; }
		public string Password { get; set; }
		public FtpProxyType ProxyType { get; set; }
		public string ProxyServer { get; set; }
		public string ProxyUser { get; set; }
		public string ProxyPassword { get; set; }
		public FtpEncryptionMode EncryptionMode { get; set; }
    }
}
