/*
 * Holds a list of change note template strings as an XML-serializable settings object registered
 * under a DutyRoster settings key.
 */
using System.Security.Claims;
using System.Xml.Serialization;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Perso.DutyRosterRelease
{
    [XmlRoot]
    [SettingsInfo("DutyRoster", "DutyRosterChangeNoteTemplates")]
    public  class DutyRosterChangeNoteTemplatesSettings
    {
        public string[] ChangeNoteTemplates { set; get; }
    }
}
