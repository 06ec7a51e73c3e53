/*
 * Creates, deletes and groups the casts of activities, saving each change at once. SetCast refuses
 * to cast a person twice in the same role of an activity, DeleteCast collects failures instead of
 * stopping, and GetCastShifts bundles casts by person and activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;

namespace Jalbeno.Dispo.Cast
{
    public class CastService : ICastService
    {
        /// <summary>
        /// Activity and person are dereferenced straight away, so neither may be null; a null role
        /// is stored as role id 0 and compared as such.
        /// </summary>
        public OperationResult SetCast(ts_DataActivity activity, ts_DataRole role, ts_DataPerson person, int yPos, DateTime? start, DateTime? end)
        {
            var roleId = role?.RoleId ?? 0;
            if (activity.GetCastWithoutCanceled().Any(c => c.PersonId == person.PersonId && c.RoleId == roleId))
            {
                return OperationResult.Failed(string.Format(Resources.CastService_SetCast_AlreadyCast, person, activity));
            }
            // The new cast goes last: its CastOrderIndex is the number of casts the activity
            // already holds, so three existing casts give index 3.
            var cast = new ts_DataCast
            {
                ActivityId = activity.ActivityId,
                PersonId = person.PersonId,
                RoleId = roleId,
                YPos = yPos,
                CastOrderIndex = activity.Cast.Count,
                NeedStart = start,
                NeedEnd = end
            };
            cast.Save();
            // The object returned by ts_DataIdentity.Intern, not the new cast itself, is what goes
            // into the activity's list.
            activity.Cast.Add(ts_DataIdentity.Intern(new[] { cast }).Single());
            return OperationResult.Succeeded();
        }

        public IList<ICheckObjects> DeleteCast(IEnumerable<ts_DataCast> casts)
        {
            var problems = new List<ICheckObjects>();
            foreach (var cast in casts)
            {
                // IsDeleted is set only after Delete succeeds; on failure a message is recorded
                // and the loop goes on with the next cast.
                try
                {
                    cast.Delete();
                    cast.IsDeleted = true;
                }
                catch (Exception exception)
                {
                    problems.Add(new CheckObject(string.Format(Resources.CastService_DeleteCast_Failed, cast, exception.Message)));
                }
            }
            return problems;
        }

        public Dictionary<(int PersonId, int ActivityId), CastShift> GetCastShifts(IEnumerable<ts_DataCast> casts)
        {
            var shifts = new Dictionary<(int PersonId, int ActivityId), CastShift>();
            foreach (var cast in casts)
            {
                var key = (cast.PersonId, cast.ActivityId);
                // The first cast of a person and activity creates the shift from that cast's
                // Person and Activity; later casts only join its list.
                if (!shifts.TryGetValue(key, out var shift))
                {
                    shift = new CastShift(cast.Person, cast.Activity);
                    shifts.Add(key, shift);
                }
                shift.Casts.Add(cast);
            }
            return shifts;
        }

        public void ChangeAndSaveCast(CastChange change)
        {
            // Only saves; any change must already be applied to change.Cast.
            change.Cast.Save();
        }

        /// <summary>
        /// Basic casts hold no locks here; they belong to the basic cast part of the program.
        /// </summary>
        public bool IsPersonLockedByBasicCast(ts_DataCast cast)
        {
            return false;
        }
    }
}
