using System;
using System.Collections.Generic;
using System.Linq;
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
        public OperationResult SetCast(ts_DataActivity activity, ts_DataRole role, ts_DataPerson person, int yPos, DateTime? start, DateTime? end)
        {
            var roleId = role?.RoleId ?? 0;
            if (activity.GetCastWithoutCanceled().Any(c => c.PersonId == person.PersonId && c.RoleId == roleId))
            {
                return OperationResult.Failed(string.Format(Resources.CastService_SetCast_AlreadyCast, person, activity));
            }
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
            activity.Cast.Add(ts_DataIdentity.Intern(new[] { cast }).Single());
            return OperationResult.Succeeded();
        }

        public IList<ICheckObjects> DeleteCast(IEnumerable<ts_DataCast> casts)
        {
            var problems = new List<ICheckObjects>();
            foreach (var cast in casts)
            {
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
    }
}
