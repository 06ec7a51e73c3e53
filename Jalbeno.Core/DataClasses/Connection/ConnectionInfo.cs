namespace Jalbeno.DataClasses.Connection
{
    /// <summary>
    /// What a connection to the database needs; ServerName may carry a port as "host:port".
    /// </summary>
    public class ConnectionInfo
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool UseIntegratedSecurity { get; set; }
        public string ConnectionProfileName { get; set; }
    }
}
