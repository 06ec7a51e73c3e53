namespace Jalbeno.DataClasses.FileTransfer
{
    public enum ProxyType
    {
        None,
        Socks4,
        Socks5,
        Http,
        Http11,
        UserAtHost
    }

    /// <summary>
    /// Where and how a file transfer provider connects, and which provider (its id, under which it is registered).
    /// Password and ProxyPassword hold the text that ts_Crypto.Encrypt made.
    /// </summary>
    public class FileTransferSettings
    {
        public string FileTransferProviderId { get; set; }
        public string Server { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public ProxyType ProxyType { get; set; }
        public string ProxyServer { get; set; }
        public string ProxyUser { get; set; }
        public string ProxyPassword { get; set; }
    }
}
