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
        public void SendMailTo(string recipient, string subject = null, string body = null, AttachmentInfo attachment = null)
        {
            Send(new[] { recipient }, subject, body, attachment == null ? new AttachmentInfo[0] : new[] { attachment });
        }

        /// <summary>
        /// One mail to each person that has a mail address.
        /// </summary>
        public void SendMailTo(IEnumerable<ts_DataPerson> persons, string subject = null, string body = null, IEnumerable<AttachmentInfo> attachments = null)
        {
            var files = (attachments ?? Enumerable.Empty<AttachmentInfo>()).ToList();
            foreach (var person in persons.Where(p => !string.IsNullOrEmpty(p?.Email)))
            {
                Send(new[] { person.Email }, subject, body, files);
            }
        }

        private static void Send(IEnumerable<string> recipients, string subject, string body, IEnumerable<AttachmentInfo> attachments)
        {
            var server = ts_DataSetting_C.GetGlobalSetting("Mail", "SmtpServer", string.Empty);
            if (string.IsNullOrEmpty(server))
                throw new InvalidOperationException("No mail server is set (setting Mail/SmtpServer).");

            var parts = server.Split(':');
            using (var message = new MailMessage())
            using (var client = new SmtpClient(parts[0], parts.Length > 1 ? int.Parse(parts[1]) : 25))
            {
                message.From = new MailAddress(ts_DataSetting_C.GetGlobalSetting("Mail", "Sender", "jalbeno@localhost"));
                foreach (var recipient in recipients)
                    message.To.Add(recipient);
                message.Subject = subject ?? string.Empty;
                message.Body = body ?? string.Empty;
                foreach (var info in attachments)
                {
                    message.Attachments.Add(info.Stream != null
                        ? new Attachment(new MemoryStream(ReadAll(info.Stream)), Path.GetFileName(info.DisplayName))
                        : new Attachment(info.FullFileName) { Name = info.DisplayName });
                }
                client.Send(message);
            }
        }

        private static byte[] ReadAll(Stream stream)
        {
            if (stream.CanSeek)
                stream.Position = 0;
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }
    }
}
