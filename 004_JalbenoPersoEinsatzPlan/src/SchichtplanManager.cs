using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// The shift plan around a loaded roster: staffing requirements and the productions of a day.
    /// </summary>
    public class SchichtplanManager
    {
        private readonly DienstplanManager m_dm;
        private readonly Zeitraum m_period;
        private AuffuehrungsanforderungenManager m_requirements;

        public SchichtplanManager(DienstplanManager dm, Zeitraum period)
        {
            m_dm = dm;
            m_period = period;
        }

        /// <summary>
        /// The staffing requirements of the period, made anew on request.
        /// </summary>
        public AuffuehrungsanforderungenManager GetAuffuehrungsanforderungenManager(bool reload)
        {
            if (m_requirements == null || reload)
            {
                m_requirements = new AuffuehrungsanforderungenManager(m_dm, m_period);
            }
            return m_requirements;
        }

        /// <summary>
        /// The productions of the day's activities that overlap the entry's shifts.
        /// </summary>
        public IList<ts_DataProduction> GetProductionsWithQualifications(DateTime date, ts_DataDutyRoster entry)
        {
            if (entry == null || !entry.HasArbeitszeit())
            {
                return new List<ts_DataProduction>();
            }
            var periods = entry.GetPeriods();
            return ts_DataObject.Load<ts_DataActivity>(ts_evt.aktConnection, "startdate >= @p0 and startdate < @p1", date.Date, date.Date.AddDays(1))
                                .Select(DataObjectCache.Merge)
                                .Where(a => a.Production != null && periods.Any(p => p.OverlapsWith(a.Period)))
                                .Select(a => a.Production).Distinct().ToList();
        }
    }
}
