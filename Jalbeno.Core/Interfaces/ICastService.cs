using System.Collections.Generic;
using Jalbeno.Core.DataModel;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Interfaces
{
    /// <summary>
    /// Casts of persons for activities.
    /// </summary>
    public interface ICastService
    {
        /// <summary>
        /// The casts joined into one shift per person and activity, by that pair.
        /// </summary>
        Dictionary<(int PersonId, int ActivityId), CastShift> GetCastShifts(IEnumerable<ts_DataCast> casts);
    }
}
