using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.DataModel
{
    /// <summary>
    /// A person's shift for an activity: the person's casts for it, or none for a possible cast.
    /// </summary>
    public class CastShift
    {
        public CastShift(ts_DataPerson person, ts_DataActivity activity)
        {
            Person = person;
            Activity = activity;
        }

        public ts_DataPerson Person { get; }

        public ts_DataActivity Activity { get; }

        public List<ts_DataCast> Casts { get; } = new List<ts_DataCast>();

        public string Description { get; set; }

        public Date Date => Activity.Date2;

        public DateTime? Start => Activity?.StartDate;

        public bool IsCanceled => Casts.Count > 0 && Casts.All(c => c.IsCanceled);

        /// <summary>
        /// A shift without cast: the person could be cast for the activity.
        /// </summary>
        public bool IsPossibleCast => Casts.Count == 0;

        public Zeitraum Period => Activity.Period;

        /// <summary>
        /// The activity's start and end time, e.g. "10:00-12:00".
        /// </summary>
        public string Times() => Period.ToString("HH:mm").Replace(" - ", "-");

        public override bool Equals(object obj)
        {
            return obj is CastShift other && Equals(Person, other.Person) && Equals(Activity, other.Activity);
        }

        public override int GetHashCode()
        {
            return (Person?.PersonId ?? 0) * 397 ^ (Activity?.ActivityId ?? 0);
        }
    }
}
