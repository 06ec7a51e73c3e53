/*
 * Loads the travel steps that match a TravelStepFilter into a list. The constructor builds a where
 * clause from the filter's parts, numbering the parameters @p0, @p1 and so on in the order they
 * are added, so each placeholder matches its slot in the parameter array. It can also link every
 * step that belongs to one travel to a single shared travel object.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// Which travel steps to load: those touching the period, in the given apartments.
    /// </summary>
    public class TravelStepFilter
    {
        /// <summary>
        /// Null puts no limit on time.
        /// </summary>
        public Zeitraum? Period { get; set; }
        /// <summary>
        /// Null puts no limit on apartment; an empty list matches no step.
        /// </summary>
        public IEnumerable<ts_DataLocation> Apartments { get; set; }
        public bool PreloadContractsAndPersons { get; set; }
    }

    public class ts_DataTravelStep_C : List<ts_DataTravelStep>
    {
        /// <summary>
        /// Loads every step over the default connection.
        /// </summary>
        public ts_DataTravelStep_C()
            : this(null, new TravelStepFilter())
        {
        }

        public ts_DataTravelStep_C(TsDBA db, TravelStepFilter filter)
        {
            var where = new List<string>();
            var parameters = new List<object>();
            if (filter.Period.HasValue)
            {
                where.Add("startdate <= @p" + parameters.Count);
                parameters.Add(filter.Period.Value.End);
                where.Add("coalesce(enddate, startdate) >= @p" + parameters.Count);
                parameters.Add(filter.Period.Value.Start.Date);
            }
            if (filter.Apartments != null)
            {
                where.Add("apartmentid = any(@p" + parameters.Count + ")");
                parameters.Add(filter.Apartments.Select(a => a.LocationId).ToArray());
            }
            foreach (var step in ts_DataObject.Load<ts_DataTravelStep>(db, where.Count == 0 ? null : string.Join(" and ", where), parameters.ToArray()))
            {
                // Loaded steps start unchanged.
                step.AcceptChanges();
                Add(step);
            }
            if (filter.PreloadContractsAndPersons)
            {
                var travels = new Dictionary<int, ts_DataTravel>();
                foreach (var step in this)
                {
                    if (!travels.TryGetValue(step.TravelId, out var travel))
                    {
                        // The first step of each travel loads it; the others get the same
                        // instance, so the travel and its cached person are read only once per
                        // TravelId.
                        travels[step.TravelId] = travel = step.Travel;
                    }
                    step.Travel = travel;
                }
            }
        }
    }
}
