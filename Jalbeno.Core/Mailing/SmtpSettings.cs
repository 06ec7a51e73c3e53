using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Core.Mailing
{
    /// <summary>
    /// The mail server the program sends its notifications through, and the sender address.
    /// </summary>
    [SettingsInfo("Mail", "SmtpSettings")]
    public class SmtpSettings
    {
        public string Server { get; set; }

        public int Port { get; set; } = 25;

        public bool EnableSsl { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string SenderAddress { get; set; }
    }
}
