/*
 * Declares a settings contract for an ensemble cast view and the modes of an insurance detail
 * dialog. The interface pairs read-only flags and display texts with operations that cast into a
 * grid cell range, open cast or cast-detail views and filter roles for a person.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime;
using System.Runtime.Versioning;
using System.Windows.Forms;
namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    public interface IEnsembleCastViewSettings
    {
        bool ShowOpenCast { get; }
        bool ShowOpenCastDetails { get; }
        Jalbeno.DataClasses.ts_Module Modul { get; }
        /// <summary>
        /// Both shiftCount and basicCastOnly have defaults (null and false), so callers may omit
        /// them.
        /// </summary>
        void Cast(C1.Win.C1FlexGrid.CellRange cr, C1.Win.C1FlexGrid.C1FlexGrid fg, Jalbeno.Collective.DepartmentTimePlan.DepartmentTimePlanManager manager, int castOrUnderstudy, double? shiftCount = null, bool basicCastOnly = false);
        void OpenCast(Jalbeno.DataClasses.Dispo.ts_DataActivity activity, Jalbeno.DataClasses.Perso.ts_DataDepartment department, bool filterProductionContracts);
        void OpenCastDetails(Jalbeno.DataClasses.Dispo.ts_DataActivity activity, Jalbeno.DataClasses.Personal.ts_DataPerson person, Jalbeno.Core.Interfaces.ICastViewService service);
        /// <summary>
        /// This overload works from a list of casts rather than from one activity and person.
        /// </summary>
        void OpenCastDetails(IList<Jalbeno.DataClasses.Dispo.ts_DataCast> casts, Jalbeno.Core.Interfaces.ICastViewService service);
        IEnumerable<Jalbeno.DataClasses.Dispo.ts_DataRole> FilterRoles(IEnumerable<Jalbeno.DataClasses.Dispo.ts_DataRole> roles, Jalbeno.DataClasses.Personal.ts_DataPerson person);
        string GetRoleEntryText(Jalbeno.DataClasses.Dispo.ts_DataRole role, Jalbeno.DataClasses.Personal.ts_DataContract contract, bool isMultiPart);
        /// <summary>
        /// Caption carries LocalizationRequired(true), marking its text for localization.
        /// </summary>
        [Jalbeno.Framework.Annotations.LocalizationRequired(true)]
        string Caption { get; }
        Image Image { get; }
        bool ShowCastStatusMenu { get; }
        string WorkAreaName { get; }
        string WorkAreaSelectorCaption { get; }
        string WorkAreaSelectorDescription { get; }
        bool IsProductionRoleFilterAvailable { get; }
    }
}
namespace Jalbeno.Collective.Forms.Insurances
{
    /// <summary>
    /// The dialog either ends, extends or creates an insurance.
    /// </summary>
    public enum InsuranceDetailDialogMode
    {
        EndInsurance,
        ExtendInsurance,
        NewInsurance
    }
}
