using System;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    /// <summary>
    /// Copied casts on the clipboard: activity and person of each cast, and whether a single cell was copied.
    /// </summary>
    [Serializable]
    public class CopyCastClipboardData
    {
        public bool IsSingleCell { get; set; }

        public CastData[] Data { get; set; }

        [Serializable]
        public class CastData
        {
            public CastData(ts_DataCast cast)
            {
                ActivityId = cast.ActivityId;
                PersonId = cast.PersonId;
            }

            public int ActivityId { get; }

            public int PersonId { get; }
        }
    }
}
