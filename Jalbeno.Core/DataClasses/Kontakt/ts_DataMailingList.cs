using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
namespace Jalbeno.DataClasses.Kontakt
{
    /// <summary>
    /// A list of mail addresses that notifications go to.
    /// </summary>
    [Table("ts_mailinglist", "mailinglistid")]
    public class ts_DataMailingList : ts_DataObject
    {
        public int MailingListId { get; set; }

        public string Name { get; set; }

        public string Addresses { get; set; }

        /// <summary>
        /// Addresses holds the addresses separated by commas or semicolons.
        /// </summary>
        public IList<string> GetAddresses() => (Addresses ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).ToList();

        public override string ToString() => Name;
    }
}
