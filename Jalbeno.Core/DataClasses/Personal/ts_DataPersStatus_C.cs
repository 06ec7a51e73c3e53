/*
 * Reads the status entries of the filter's persons that overlap the filter period, dropping
 * canceled ones unless WithCanceled is set. GetNew builds an unsaved entry for one person.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// The absences a filter selects.
    /// </summary>
    public class ts_DataPersStatus_C : List<ts_DataPersStatus>
    {
        public ts_DataPersStatus_C(TsDBA db, PersStatusFilter filter)
        {
            // Persons must be set, since Select on a null list throws.
            var persons = filter.Persons.Select(p => p.PersonId).ToArray();
            // @p1 is the start date and @p2 the end date of the period. For example, an entry of
            // 3–9 May matches a filter of 1–5 May.
            AddRange(ts_DataObject.Load<ts_DataPersStatus>(db, "personid = any(@p0) and startdate <= @p2 and enddate >= @p1", persons, filter.Period.Start.Date, filter.Period.End.Date)
                                  .Where(s => filter.WithCanceled || !s.IsCanceled));
        }

        /// <summary>
        /// A new, unsaved status of the person for the period.
        /// </summary>
        public static ts_DataPersStatus GetNew(Zeitraum period, ts_DataPerson person)
        {
            // Copies the period's start and end as they are, time of day included, unlike the
            // constructor's query, which uses only dates.
            return new ts_DataPersStatus { PersonId = person.PersonId, StartDate = period.Start, EndDate = period.End };
        }
    }
}
