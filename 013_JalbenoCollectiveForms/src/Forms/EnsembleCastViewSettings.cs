using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using C1.Win.C1FlexGrid;
using Jalbeno.Collective.DepartmentTimePlan;
using Jalbeno.Collective.Forms.DepartmentTimePlan;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Collective.Forms.Forms
{
    // Registered by the ensemble modules of this part (not in the first commit). Each names its module and caption;
    // casting from the plan is the same for all.

    public abstract class EnsembleCastViewSettings : IEnsembleCastViewSettings
    {
        public abstract ts_Module Modul { get; }
        public abstract string Caption { get; }
        public bool ShowOpenCast => false;
        public bool ShowOpenCastDetails => false;
        public Image Image => null;
        public bool ShowCastStatusMenu => true;
        public string WorkAreaName => Caption;
        public string WorkAreaSelectorCaption => Caption;
        public string WorkAreaSelectorDescription => Caption;
        public bool IsProductionRoleFilterAvailable => false;

        /// <summary>
        /// Casts each contract of the range that is not cast yet in each activity of the range: in the role of the
        /// department in which the person is basic cast at the position castOrUnderstudy, else (unless basicCastOnly)
        /// in the department's first role of the production.
        /// </summary>
        public void Cast(CellRange cr, C1FlexGrid fg, DepartmentTimePlanManager manager, int castOrUnderstudy, double? shiftCount = null, bool basicCastOnly = false)
        {
            for (var col = cr.LeftCol; col <= cr.RightCol; col++)
            {
                var activity = (fg.Cols[col].UserData as ActivityOrPeriodCol)?.Activity;
                var castRole = CastRole(activity, manager.Department, castOrUnderstudy, basicCastOnly);
                if (castRole == null)
                {
                    continue;
                }
                for (var row = cr.TopRow; row <= cr.BottomRow; row++)
                {
                    if (!(fg.Rows[row].UserData is ts_DataContractDepartment contract) || manager.CastPerAuffManager.GetCast(activity, contract.Contract.Person) != null)
                    {
                        continue;
                    }
                    var role = castRole(contract.Contract.PersonId);
                    if (role == null)
                    {
                        continue;
                    }
                    var cast = manager.CastPerAuffManager.GetNew(activity, role, contract, shiftCount);
                    cast.Save();
                    manager.CastPerAuffManager.AddCast(activity, contract.Contract.Person, cast);
                }
            }
        }

        /// <summary>
        /// The role a person (by id) is cast in in the activity: the department's role in which the person is basic cast
        /// at the position castOrUnderstudy, else (unless basicCastOnly) the department's first role of the production;
        /// null when the department has no role in the activity's production.
        /// </summary>
        public static Func<int, ts_DataRole> CastRole(ts_DataActivity activity, ts_DataDepartment department, int castOrUnderstudy, bool basicCastOnly = false)
        {
            var roles = activity?.Production?.Roles.Where(r => r.OwnerGroupId == department.OwnerGroupId).ToList();
            if (roles == null || roles.Count == 0)
            {
                return null;
            }
            var basicCasts = roles.ToDictionary(r => r, r => r.BasicCast);
            return personId => roles.FirstOrDefault(r => basicCasts[r].Any(b => b.PersonId == personId && b.UnderstudyPosition == castOrUnderstudy && b.Period.ContainsDate(activity.Date2)))
                               ?? (basicCastOnly ? null : roles[0]);
        }

        public void OpenCast(ts_DataActivity activity, ts_DataDepartment department, bool filterProductionContracts)
        {
        }

        public void OpenCastDetails(ts_DataActivity activity, ts_DataPerson person, ICastViewService service)
        {
        }

        public void OpenCastDetails(IList<ts_DataCast> casts, ICastViewService service)
        {
        }

        public IEnumerable<ts_DataRole> FilterRoles(IEnumerable<ts_DataRole> roles, ts_DataPerson person) => roles;

        public string GetRoleEntryText(ts_DataRole role, ts_DataContract contract, bool isMultiPart) => role?.ToString();
    }

    public class BallettCastViewSettings : EnsembleCastViewSettings
    {
        public override ts_Module Modul => ts_Module.Ensemble;
        public override string Caption => Properties.Resources.BallettCastViewSettings_Caption;
    }

    public class ChorCastViewSettings : EnsembleCastViewSettings
    {
        public override ts_Module Modul => ts_Module.Collective;
        public override string Caption => Properties.Resources.ChorCastViewSettings_Caption;
    }

    public class OrchestraCastViewSettings : EnsembleCastViewSettings
    {
        public override ts_Module Modul => ts_Module.Orchestra;
        public override string Caption => Properties.Resources.OrchestraCastViewSettings_Caption;
    }

    public class DispoCastViewSettings : EnsembleCastViewSettings
    {
        public override ts_Module Modul => ts_Module.Dispo;
        public override string Caption => Properties.Resources.DispoCastViewSettings_Caption;
    }
}
