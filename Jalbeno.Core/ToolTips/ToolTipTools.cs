using System;
using System.Windows.Forms;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.ToolTips
{
    public static class ToolTipTools
    {
        public static readonly ToolTipSettings ContractToolTipSettings = new ToolTipSettings("Vertrag", ToolTipIcon.Info);

        public static readonly ToolTipSettings ActivityToolTipSettings = new ToolTipSettings("Aktivität", ToolTipIcon.Info);

        /// <summary>
        /// The person, the work area and the contract period of a contract's department assignment, one a line.
        /// </summary>
        public static string GetContractToolTipText(ts_DataContractDepartment contractPerso, DateTime date)
        {
            var contract = contractPerso.Contract;
            return contract.PersonName + "<br>" + contractPerso.WorkArea?.Name + "<br>" + contract.ContractType?.Name + ": " +
                   contract.Period.PrettyPrint(string.Empty);
        }

        /// <summary>
        /// The activity's type and title, its production, time and place, one a line.
        /// </summary>
        public static string GetActivityToolTipText(ts_DataActivity activity)
        {
            return (activity.ActivityType?.Name).Add(activity.Title, " ")
                                                 .AddLine(activity.Production?.Name)
                                                 .AddLine(activity.Period.ToString())
                                                 .AddLine(activity.Location?.Name);
        }

        /// <summary>
        /// The text of a formula's sum item.
        /// </summary>
        public static string GetSumItemToolTipText(object sumItem) => Convert.ToString(sumItem);
    }
}
