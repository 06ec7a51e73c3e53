/*
 * Sends mail to a single address or to persons, through a SmtpMailerService built on each send
 * from the global SmtpSettings. Settings changed between two sends apply to the next one. It
 * throws when no server is set, and fills in a default sender when none is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Settings;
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
    /// Sends mail through the mail server of the global SmtpSettings, as SmtpMailerService does for the program's
    /// notifications; without a sender address from jalbeno@localhost.
    /// </summary>
    public class ClientMailerService : IMailerService
    {
        private readonly ISettingsService m_settingsService;

        public ClientMailerService(ISettingsService settingsService)
        {
            m_settingsService = settingsService;
        }

        public void SendMailTo(string recipient, string subject = null, string body = null, AttachmentInfo attachment = null)
        {
            // A missing attachment becomes an empty array.
            Send(new[] { recipient }, subject, body, attachment == null ? new AttachmentInfo[0] : new[] { attachment });
        }

        /// <summary>
        /// One mail to each person that has a mail address.
        /// </summary>
        public void SendMailTo(IEnumerable<ts_DataPerson> persons, string subject = null, string body = null, IEnumerable<AttachmentInfo> attachments = null)
        {
            // Materialized once so that every person's mail gets the same attachment list; each
            // mail reads the attachment streams again.
            var files = (attachments ?? Enumerable.Empty<AttachmentInfo>()).ToList();
            // Null persons and persons without an address are skipped; each person gets a separate
            // mail, so recipients do not see each other's address.
            foreach (var person in persons.Where(p => !string.IsNullOrEmpty(p?.Email)))
            {
                Send(new[] { person.Email }, subject, body, files);
            }
        }

        private void Send(IEnumerable<string> recipients, string subject, string body, IEnumerable<AttachmentInfo> attachments)
        {
            // Read on each send; a missing sender is filled in only on the settings object read
            // here.
            var settings = m_settingsService.GetGlobalSettingOrNew<SmtpSettings>();
            if (string.IsNullOrEmpty(settings.Server))
                throw new InvalidOperationException("No mail server is set (global setting " + typeof(SmtpSettings).FullName + ").");
            if (string.IsNullOrEmpty(settings.SenderAddress))
                settings.SenderAddress = "jalbeno@localhost";

            // No CC or BCC; if the recipient list is left empty, SmtpMailerService.Send sends
            // nothing.
            new SmtpMailerService(settings).Send(recipients, Enumerable.Empty<string>(), Enumerable.Empty<string>(), subject, body, attachments);
        }
    }
}
