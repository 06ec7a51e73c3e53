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
    /// A time account that shifts book to; its formula says what it counts.
    /// </summary>
    [Table("ts_timeaccount", "timeaccountid")]
    public class ts_DataTimeAccount : ts_DataObject
    {
        public int TimeAccountId { get; set; }

        public string Name { get; set; }

        public eFormula Formula { get; set; }

        public bool IsMinute { get; set; }

        public bool IsFreeDay { get; set; }

        public string SettingsXml { get; set; }

        public enum eFormula
        {
            None = 0,
            Regulartime = 1,
            Freizeit = 2,
            Urlaub = 3,
            ToBeSickNote = 4,
            ZulageStundenRollendCount = 5,
            ZulageFeiertag = 6,
            BonusZwischenSchichten = 7,
            ZulageFormelUala = 8,
            ZuschlagIntervall1 = 9,
            ZulageHandOUala = 10,
            ZuschlagInkonvenienzzeit = 11,
            ZuschlagWorkingOnHoliday = 12,
            NachtzulageProTag = 13,
            TageOderStundenOvertimeNachZeitschwelle = 14
        }

        /// <summary>
        /// The settings of the account's formula; the free day account keeps its free settings.
        /// </summary>
        public object Settings => IsFreeDay ? TimeAccountTarifSettings.FromXml<FreeSettings>(SettingsXml) : null;

        /// <summary>
        /// The settings of the account's formula that apply to the contract.
        /// </summary>
        public T GetTimeAccountTarifSettings<T>(ts_DataContract contract) where T : TimeAccountTarifSettings, new()
        {
            return TimeAccountTarifSettings.FromXml<T>(SettingsXml);
        }

        public override string ToString() => Name;
    }
}
