using System.Collections.Generic;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Services
{
    public class CastService : ICastService
    {
        public Dictionary<(int PersonId, int ActivityId), CastShift> GetCastShifts(IEnumerable<ts_DataCast> casts)
        {
            var shifts = new Dictionary<(int PersonId, int ActivityId), CastShift>();
            foreach (var cast in casts)
            {
                var key = (cast.PersonId, cast.ActivityId);
                if (!shifts.TryGetValue(key, out var shift))
                {
                    shift = new CastShift(cast.Person, cast.Activity);
                    shifts.Add(key, shift);
                }
                shift.Casts.Add(cast);
            }
            return shifts;
        }
    }
}
