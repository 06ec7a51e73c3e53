using System;
using System.Collections.Generic;
using Jalbeno.Core.DataModel;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Interfaces
{
    public interface ICastService
    {
        /// <summary>
        /// Casts the person in the role on the activity, needed from start to end (null: the activity's own times).
        /// </summary>
        OperationResult SetCast(ts_DataActivity activity, ts_DataRole role, ts_DataPerson person, int yPos, DateTime? start, DateTime? end);

        /// <summary>
        /// Deletes the casts and marks them deleted; returns what kept one from being deleted.
        /// </summary>
        IList<ICheckObjects> DeleteCast(IEnumerable<ts_DataCast> casts);

        /// <summary>
        /// The casts joined into one shift per person and activity, by that pair.
        /// </summary>
        Dictionary<(int PersonId, int ActivityId), CastShift> GetCastShifts(IEnumerable<ts_DataCast> casts);

        /// <summary>
        /// Saves the changed cast.
        /// </summary>
        void ChangeAndSaveCast(CastChange change);

        /// <summary>
        /// Whether a basic cast locks the person's cast (locks belong to the basic cast part).
        /// </summary>
        bool IsPersonLockedByBasicCast(ts_DataCast cast);
    }

    public interface ICastViewService
    {
        OperationResult<IEnumerable<CastInfo>> ShowCastDialog(IEnumerable<ts_DataBasicCast> basicCasts, ts_DataActivity activity, Zeitraum period, bool multiSelect);

        OperationResult<IEnumerable<CastInfo>> ShowCastDialog(IEnumerable<CastInfo> castInfos, string caption, bool multiSelect);

        /// <summary>
        /// Lets the user pick the casts to delete; null when canceled.
        /// </summary>
        IEnumerable<ts_DataCast> ShowDeleteCastDialog(IEnumerable<ts_DataCast> casts, string caption);

        void ShowDeleteCastMessages(IList<ICheckObjects> checkObjects);

        OperationResult<ts_DataRole> ShowRoleSelector(IEnumerable<ts_DataRole> roles);

        ICastService CastService { get; }

        /// <summary>
        /// Shows the casts of the person on the activity.
        /// </summary>
        void OpenCastListDetailsDialog(IList<ts_DataCast> casts, ts_DataActivity activity, ts_DataPerson person);
    }

    public interface IContactService
    {
        /// <summary>
        /// The persons whose match code or last name begins with the text, ignoring case.
        /// </summary>
        IEnumerable<ts_DataPerson> GetContactByMatchCode(string matchCode);
    }

    public interface IContactViewService
    {
        /// <summary>
        /// Lets the user pick one of the persons; null when canceled.
        /// </summary>
        ts_DataPerson ShowContactSelector(IEnumerable<ts_DataPerson> persons);

        /// <summary>
        /// Shows the details view of the person.
        /// Opens the person's contact details (the contact part's form).
        /// </summary>
        void OpenContactDetailsView(ts_DataPerson person);
    }

    public interface IActivityService
    {
        ts_DataActivity GetActivity(int activityId);

        /// <summary>
        /// A new, unsaved activity at the start on the location.
        /// </summary>
        ts_DataActivity GetNewActivity(DateTime start, ts_DataLocation location);

        /// <summary>
        /// Deletes the activity with its casts.
        /// </summary>
        OperationResult DeleteActivity(ts_DataActivity activity);
    }

    public interface IActivityViewService
    {
        /// <summary>
        /// Shows the activity's details; OK saves it.
        /// </summary>
        OperationResult ShowActivityDetailsDialog(ts_DataActivity activity, bool topMost);

        /// <summary>
        /// Shows the activity's details for the department, opened on the page of that name, in front of the owner.
        /// </summary>
        OperationResult ShowActivityDetailsDialog(ts_DataActivity activity, Jalbeno.DataClasses.Perso.ts_DataDepartment department, System.Windows.Forms.IWin32Window owner, bool topMost, string pageName);

        /// <summary>
        /// Deletes the activity with its casts.
        /// </summary>
        OperationResult DeleteActivity(ts_DataActivity activity);
    }

    public interface IDailyScheduleService
    {
        /// <summary>
        /// The lines of the daily schedule for the configured days, one line per activity.
        /// </summary>
        string CreateDocument(ts_DataActivity activity, DailySchedulePlanConfiguration configuration);
    }

    public interface IAbsencePlaningViewService
    {
        /// <summary>
        /// Gives free days on the date to the persons who are not cast that day and whom the user confirms; returns
        /// their names.
        /// </summary>
        string CalculateAbsenceModelsForDate(DateTime date, ts_DataPerson[] persons, bool onlyNewAbsences);

        /// <summary>
        /// The absence planning settings of a daily schedule; null if it has none.
        /// </summary>
        DailyScheduleAbsencePlaningSettings GetDailyScheduleSettings(int planId);
    }

    public class DailyScheduleAbsencePlaningSettings
    {
        public List<string> DepartmentNames { get; set; }

        public List<string> ContractTypeNames { get; set; }

        /// <summary>
        /// Leaves persons who already have an absence that day as they are; otherwise their free days are given anew.
        /// </summary>
        public bool OnlyNewAbsences { get; set; }
    }
}

