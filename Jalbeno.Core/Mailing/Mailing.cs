using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Mail;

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

    /// <summary>
    /// Sends mail through the SMTP server of the global setting Mail/SmtpServer ("host" or "host:port") from the
    /// address of Mail/Sender.
    /// </summary>
    public class ClientMailerService : IMailerService
    {
        public void SendMailTo(IEnumerable<ts_DataPerson> persons, string subject = null, string body = null, IEnumerable<AttachmentInfo> attachments = null)
        {
            var server = ts_DataSetting_C.GetGlobalSetting("Mail", "SmtpServer", string.Empty);
            if (string.IsNullOrEmpty(server))
                throw new InvalidOperationException("No mail server is set (setting Mail/SmtpServer).");

            var parts = server.Split(':');
            var files = (attachments ?? Enumerable.Empty<AttachmentInfo>()).Select(a => Tuple.Create(a.DisplayName, ReadAll(a.Stream))).ToList();
            using (var client = new SmtpClient(parts[0], parts.Length > 1 ? int.Parse(parts[1]) : 25))
            {
                foreach (var person in persons.Where(p => !string.IsNullOrEmpty(p?.Email)))
                {
                    using (var mail = new MailMessage(ts_DataSetting_C.GetGlobalSetting("Mail", "Sender", "jalbeno@localhost"), person.Email, subject ?? string.Empty, body ?? string.Empty))
                    {
                        foreach (var file in files)
                            mail.Attachments.Add(new Attachment(new MemoryStream(file.Item2), file.Item1));
                        client.Send(mail);
                    }
                }
            }
        }

        private static byte[] ReadAll(Stream stream)
        {
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }
    }
}
