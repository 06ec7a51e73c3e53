/*
 * A bonus booked with an amount on one duty roster entry, stored in ts_bonusvalue; DutyRosterId
 * links it to the roster day and BonusId to the bonus.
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
    /// A bonus booked on a duty roster day.
    /// </summary>
    [Table("ts_bonusvalue", "bonusvalueid")]
    public class ts_DataBonusValue : ts_DataObject
    {
        public int BonusValueId { get; set; }

        /// <summary>
        /// Matches ts_DataDutyRoster.DutyRosterId.
        /// </summary>
        public int DutyRosterId { get; set; }

        public int BonusId { get; set; }

        public double Value { get; set; }

        /// <summary>
        /// Looked up in the object cache by BonusId on every read, not stored.
        /// </summary>
        public ts_DataBonus Zulage => DataObjectCache.Get<ts_DataBonus>(BonusId);
    }
}
