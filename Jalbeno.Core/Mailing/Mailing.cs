using Jalbeno.Core.Interfaces;

namespace Jalbeno.Core.Mailing
{
    /// <summary>
    /// Mails to persons.
    /// </summary>
    public interface IMailingService
    {
    }

    public class MailingService : IMailingService
    {
    }

    public class ClientMailerService : IMailerService
    {
    }
}
