using System.Windows.Forms;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Budget.Forms.WorkforceCostCalculation
{
    /// <summary>
    /// The settings form of a workforce cost calculation plan: another part of the larger program; written for
    /// ctrlWorkforceCalculationPlanGrid's call.
    /// </summary>
    public class frmWorkforceCostCalculationPlanSettings : Form
    {
        public ts_DataWorkforceCostCalculationPlan Plan { get; set; }
    }
}
