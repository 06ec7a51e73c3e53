/*
 * Holds the subject and body templates for duty roster release mails as XML-serializable settings.
 * Each property returns a resource default while its backing field is null.
 */
using System.Xml.Serialization;
using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Perso.DutyRosterRelease
{
    [XmlRoot]
    [SettingsInfo("DutyRoster", "DutyRosterReleaseMailSettings")]
    public class DutyRosterReleaseMailSettings
    {
        #region Private fields

        private string m_subject;
        private string m_body;
        private readonly string defaultSubject = Properties.Resources.DutyRosterReleaseMailSettings_defaultSubject;
        private readonly string defaultBody = Properties.Resources.DutyRosterReleaseMailSettings_defaultBody;

        #endregion Private fields

        #region Public properties

        public DutyRosterReleaseMailSettings(string subject, string body)
        {
            Subject = subject;
            Body = body;
        }

        public DutyRosterReleaseMailSettings() { } // Empty constructor is required for serialization

        public string Subject
        {
            // Only null falls back to the default, so an empty string set here is kept. Assigning
            // null restores the default.
            get => m_subject ?? defaultSubject;
            set => m_subject = value;
        }
        public string Body
        {
            get => m_body ?? defaultBody;
            set => m_body = value;
        }
        #endregion Public properties
    }
}
