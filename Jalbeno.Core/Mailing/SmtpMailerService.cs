/*
 * Builds and sends one MailMessage through SmtpClient, using a SmtpSettings object held for the
 * life of the instance. The SendMailTo overloads turn mailing lists, persons or a single address
 * into address lists, and all of them go through Send. Send removes duplicate addresses, skips
 * sending when no address is left, attaches streams or files, and logs in only when a user name is
 * set. ValidateSettings lets a caller check the settings before sending; Send does not call it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses.Kontakt;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Mail;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Core.Mailing
{
    /// <summary>
    /// Sends mail through the SMTP server of the mail settings.
    /// </summary>
    public class SmtpMailerService : IMailerService
    {
        /// <summary>
        /// The reference is kept as given, so changes to the object after construction apply to
        /// later sends.
        /// </summary>
        private readonly SmtpSettings m_settings;

        public SmtpMailerService(SmtpSettings settings)
        {
            m_settings = settings;
        }

        /// <summary>
        /// The service for the program's notifications, with the global mail settings.
        /// </summary>
        public static SmtpMailerService CreateForSystemNotifications(ISettingsService settingsService)
        {
            return new SmtpMailerService(settingsService.GetGlobalSettingOrNew<SmtpSettings>());
        }

        public ValidationResult ValidateSettings()
        {
            var errors = new List<string>();
            if (string.IsNullOrWhiteSpace(m_settings.Server))
            {
                errors.Add("No mail server is set.");
            }
            // Valid ports are 1 to 65535; SmtpSettings defaults to 25.
            if (m_settings.Port <= 0 || m_settings.Port > 65535)
            {
                errors.Add("The mail server port is not valid.");
            }
            if (string.IsNullOrWhiteSpace(m_settings.SenderAddress))
            {
                errors.Add("No sender address is set.");
            }
            // All three checks run, so one result can carry up to three messages.
            return new ValidationResult(errors);
        }

        /// <summary>
        /// One mail to the addresses of the mailing lists.
        /// </summary>
        public void SendMailTo(IEnumerable<ts_DataMailingList> mailingLists, string subject, string body)
        {
            // Addresses from all lists go into To; an address that is in several lists is sent to
            // once, because Send removes duplicates.
            Send(mailingLists.SelectMany(l => l.GetAddresses()), Enumerable.Empty<string>(), Enumerable.Empty<string>(), subject, body);
        }

        /// <summary>
        /// One mail to the persons' addresses; persons without address are left out.
        /// </summary>
        public void SendMailTo(IEnumerable<ts_DataPerson> persons, IEnumerable<ts_DataPerson> cc = null, IEnumerable<ts_DataPerson> bcc = null,
                               IEnumerable<string> attachments = null, string subject = null, string body = null)
        {
            // File names become AttachmentInfo with only FullFileName set, so Send attaches each
            // from its file and names it after the file.
            Send(Addresses(persons), Addresses(cc), Addresses(bcc), subject, body, attachments?.Select(f => new AttachmentInfo { FullFileName = f }));
        }

        void IMailerService.SendMailTo(IEnumerable<ts_DataPerson> persons, string subject, string body, IEnumerable<AttachmentInfo> attachments)
        {
            Send(Addresses(persons), Enumerable.Empty<string>(), Enumerable.Empty<string>(), subject, body, attachments);
        }

        void IMailerService.SendMailTo(string recipient, string subject, string body, AttachmentInfo attachment)
        {
            // A null attachment becomes null, which Send treats as no attachments.
            Send(new[] { recipient }, Enumerable.Empty<string>(), Enumerable.Empty<string>(), subject, body, attachment == null ? null : new[] { attachment });
        }

        private static IEnumerable<string> Addresses(IEnumerable<ts_DataPerson> persons)
        {
            // A null list gives no addresses; whitespace-only addresses are dropped here, while
            // ClientMailerService drops only null or empty ones.
            return (persons ?? Enumerable.Empty<ts_DataPerson>()).Where(p => !string.IsNullOrWhiteSpace(p?.Email)).Select(p => p.Email);
        }

        /// <summary>
        /// One mail to the addresses; attachments from their stream, else from their file.
        /// </summary>
        internal void Send(IEnumerable<string> to, IEnumerable<string> cc, IEnumerable<string> bcc, string subject, string body, IEnumerable<AttachmentInfo> attachments = null)
        {
            using (var message = new MailMessage())
            {
                // Set first, so a missing or malformed sender address throws here, before any
                // recipient is looked at.
                message.From = new MailAddress(m_settings.SenderAddress);
                // Distinct compares exact strings, so two addresses that differ only in case both
                // stay; an address found in both To and CC is kept in each.
                to.Distinct().ToList().ForEach(a => message.To.Add(a));
                cc.Distinct().ToList().ForEach(a => message.CC.Add(a));
                bcc.Distinct().ToList().ForEach(a => message.Bcc.Add(a));
                // With no recipient at all, the method returns without sending and without an
                // exception.
                if (message.To.Count + message.CC.Count + message.Bcc.Count == 0)
                {
                    return;
                }
                message.Subject = subject ?? string.Empty;
                message.Body = body ?? string.Empty;
                foreach (var info in attachments ?? Enumerable.Empty<AttachmentInfo>())
                {
                    // A stream attachment is copied into a new MemoryStream, so disposing the
                    // message disposes the copy and not the caller's stream; its name comes only
                    // from DisplayName.
                    message.Attachments.Add(info.Stream != null
                        ? new Attachment(new MemoryStream(ReadAll(info.Stream)), Path.GetFileName(info.DisplayName))
                        : new Attachment(info.FullFileName) { Name = info.DisplayName ?? Path.GetFileName(info.FullFileName) });
                }
                // A new client for each mail, disposed once it has sent.
                using (var client = new SmtpClient(m_settings.Server, m_settings.Port) { EnableSsl = m_settings.EnableSsl })
                {
                    // Without a user name the mail is sent unauthenticated, and the password is
                    // not used.
                    if (!string.IsNullOrEmpty(m_settings.UserName))
                    {
                        client.Credentials = new NetworkCredential(m_settings.UserName, m_settings.Password);
                    }
                    client.Send(message);
                }
            }
        }

        private static byte[] ReadAll(Stream stream)
        {
            if (stream.CanSeek)
            {
                // Rewinding lets the same stream be attached to several mails, as
                // ClientMailerService does for each person; a stream that cannot seek is read from
                // its current position.
                stream.Position = 0;
            }
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }
    }
}
