/*
 * Holds the contact settings: two nullable flags that can be left unset, and a nested search-name
 * setting. The search-name setting starts as a new instance and is shown as expandable in a
 * property grid.
 */
using System.ComponentModel;

namespace Jalbeno.Kontakt
{
    /// <summary>
    /// The global settings of the contact management.
    /// </summary>
    public class ContactApplicationSettings
    {
        public bool? WriteProtectComEntriesOfContactsWithPersonnelNumber { get; set; }

        public bool? WriteProtectAddressOfContactsWithPersonnelNumber { get; set; }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public SearchNameSetting SearchNameSetting { get; set; } = new SearchNameSetting();
    }
}
