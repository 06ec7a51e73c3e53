using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Selects activities by their ids, given joined with commas.
    /// </summary>
    public class ActivityFilter
    {
        [Flags]
        public enum PreLoading
        {
            None = 0,
            ActivityType = 1,
            Production = 2
        }

        public ActivityFilter(string ids)
        {
            Ids = (ids ?? string.Empty).Split(',').Where(s => int.TryParse(s, out _)).Select(int.Parse).ToList();
        }

        public IList<int> Ids { get; }
    }
}
