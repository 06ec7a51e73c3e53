/*
 * A bonus row of table ts_bonus keyed by bonusid; department bonuses and booked bonus values refer
 * to it through their BonusId.
 */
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
namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// A bonus (Zulage) paid for duty roster days.
    /// </summary>
    [Table("ts_bonus", "bonusid")]
    public class ts_DataBonus : ts_DataObject
    {
        public int BonusId { get; set; }

        public string Name { get; set; }

        public bool IsPresenceBonus { get; set; }

        /// <summary>
        /// Shows the bonus by its name in lists and combo boxes.
        /// </summary>
        public override string ToString() => Name;
    }
}
