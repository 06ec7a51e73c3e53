using System.Linq;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A department takes part in an activity through the activity's jobs for work area groups that hold
    /// one of its work areas.
    /// </summary>
    public static class ActivityDepartmentInformationServiceExtensions
    {
        public static bool GetActivityPayLiable(this IActivityDepartmentInformationService service, ts_DataActivity activity, ts_DataDepartment department)
        {
            return service.GetShiftCount(activity, department) > 0;
        }

        public static int GetShiftCount(this IActivityDepartmentInformationService service, ts_DataActivity activity, ts_DataDepartment department)
        {
            if (activity == null || department == null)
            {
                return 0;
            }
            return activity.TechnicalJobs.Count(j => j.WorkAreaGroup != null && j.WorkAreaGroup.WorkAreas.Any(w => w.DepartmentId == department.DepartmentId));
        }
    }
}
