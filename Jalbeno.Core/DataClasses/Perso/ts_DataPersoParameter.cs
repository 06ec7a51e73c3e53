using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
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
    /// The duty roster rules of a contract type: rest periods, the 24-hour rule, breaks and policies.
    /// </summary>
    [Table("ts_persoparameter", "persoparameterid")]
    public class ts_DataPersoParameter : ts_DataObject
    {
        public int PersoParameterId { get; set; }

        public string Name { get; set; }

        public int NightTimeSleepMinutes { get; set; }

        public int MinimumFreeTimeMinutes { get; set; }

        public bool Check24HourMaxWorkingTime { get; set; }

        public int MaxWorkingTime { get; set; }

        public bool DynamicAssignRegularWorkingtime { get; set; }

        public bool SickTimeFromQuota { get; set; }

        public int FreeDaysPerWeek { get; set; }

        public string PolicySettingsXml { get; set; }

        public string BreakRulesXml { get; set; }

        /// <summary>
        /// The policies (roster rules) configured for these contracts, stored as XML.
        /// </summary>
        public DutyRosterPolicySettings PolicySettings => DutyRosterPolicySettings.FromXml(PolicySettingsXml);

        /// <summary>
        /// The settings of the time account's formula for these contracts.
        /// </summary>
        public TimeAccountTarifSettings GetTimeAccountTarifSettings(ts_DataTimeAccount account)
        {
            switch (account.Formula)
            {
                case ts_DataTimeAccount.eFormula.TageOderStundenOvertimeNachZeitschwelle:
                    return TimeAccountTarifSettings.FromXml<DailyOvertimeSettings>(account.SettingsXml);
                default:
                    return null;
            }
        }

        public BreakRulesSettings BreakRulesSettings => BreakRulesSettings.FromXml(BreakRulesXml);
    }
}
