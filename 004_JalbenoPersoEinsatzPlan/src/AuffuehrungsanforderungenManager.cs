/*
 * Builds, for each day of a period, one Staffing record per work area group that reaches into the
 * department, counting required job starts against planned shift starts in three time bands. The
 * constructor picks the groups, sizes the column array to the period's days and fills it through
 * RefreshData, which calls Count for each group and day. A column is indexed by its day's offset
 * from the period start, and its Staffing array follows the order of Arbeitsbereichsgruppen, so
 * GetColumnByIndex(d).GetDataByIndex(g) is group g on day d.
 */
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
    /// Staffing per day and work area group of the department: the jobs of the activities (required) against
    /// the roster's shifts of the group's contracts (planned), for early (before 12:00), day (12:00 to 17:00)
    /// and evening (from 17:00).
    /// </summary>
    public class AuffuehrungsanforderungenManager
    {
        public class Staffing
        {
            public int SollFrueh { get; set; }
            public int IstFrueh { get; set; }
            public int SollTag { get; set; }
            public int IstTag { get; set; }
            public int SollAbend { get; set; }
            public int IstAbend { get; set; }
            public string TooltipEarly { get; set; }
            public string TooltipDay { get; set; }
            public string TooltipLate { get; set; }
        }

        public class Column
        {
            private readonly Staffing[] m_data;

            public Column(Staffing[] data)
            {
                m_data = data;
            }

            public Staffing GetDataByIndex(int index) => m_data[index];
        }

        private readonly DienstplanManager m_dm;
        private readonly Zeitraum m_period;
        private readonly Column[] m_columns;

        public AuffuehrungsanforderungenManager(DienstplanManager dm, Zeitraum period)
        {
            m_dm = dm;
            m_period = period;
            var workAreas = dm.Department.Arbeitsbereiche.Select(w => w.WorkAreaId).ToHashSet();
            // A group is taken when at least one of its work areas belongs to the department; this
            // array then fixes the position of every group in each column.
            Arbeitsbereichsgruppen = DataObjectCache.All<ts_DataWorkAreaGroup>().Where(g => g.WorkAreas.Any(w => workAreas.Contains(w.WorkAreaId))).ToArray();
            // One slot per day of the period; RefreshData replaces whole columns and never merges
            // into an existing one.
            m_columns = new Column[period.NumDays];
            RefreshData(period);
        }

        public ts_DataWorkAreaGroup[] Arbeitsbereichsgruppen { get; }

        public Column GetColumnByIndex(int index) => m_columns[index];

        public void RefreshData(Zeitraum period)
        {
            // Only days inside the constructor's period are refreshed: for a Monday to Sunday
            // period, refreshing Sunday to Tuesday rewrites only Sunday's column.
            foreach (var day in period.Days.Where(d => m_period.ContainsDate(d)))
            {
                // Jobs whose start falls in the half-open range from midnight of the day to
                // midnight of the next day.
                var jobs = ts_DataObject.Load<ts_DataTechnicalJob>(ts_evt.aktConnection, "startdate >= @p0 and startdate < @p1", day, day.AddDays(1));
                // The slot is the day's offset from the period start, so Wednesday in a week
                // starting Monday lands in slot 2.
                m_columns[(day - m_period.Start.Date).Days] = new Column(Arbeitsbereichsgruppen.Select(g => Count(g, day, jobs)).ToArray());
            }
        }

        private Staffing Count(ts_DataWorkAreaGroup group, DateTime day, IList<ts_DataTechnicalJob> jobs)
        {
            var workAreas = group.WorkAreas.Select(w => w.WorkAreaId).ToHashSet();
            // Every shift period of every contract row in the group's work areas counts once, so a
            // split shift adds two starts; rows without an entry for the day add none.
            var starts = m_dm.ContractRows.Where(r => workAreas.Contains(r.ContractPerso.WorkAreaId))
                             .Select(r => m_dm.GetDienstplanEintrag(r.ContractPerso.Contract, day))
                             .Where(e => e != null).SelectMany(e => e.GetPeriods()).Select(p => p.Start).ToList();
            var required = jobs.Where(j => j.WorkAreaGroupId == group.WorkAreaGroupId).Select(j => j.StartDate).ToList();
            // Bands go by the start hour only: 11:59 counts as early, 12:00 and 16:59 as day,
            // 17:00 as evening.
            return new Staffing
            {
                SollFrueh = required.Count(t => t.Hour < 12), IstFrueh = starts.Count(t => t.Hour < 12),
                SollTag = required.Count(t => t.Hour >= 12 && t.Hour < 17), IstTag = starts.Count(t => t.Hour >= 12 && t.Hour < 17),
                SollAbend = required.Count(t => t.Hour >= 17), IstAbend = starts.Count(t => t.Hour >= 17),
                TooltipEarly = group.Name, TooltipDay = group.Name, TooltipLate = group.Name
            };
        }
    }
}
