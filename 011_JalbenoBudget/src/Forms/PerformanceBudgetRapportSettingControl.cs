using System.Linq;
using System.Windows.Forms;
using Jalbeno.Budget.PerformanceBudgetRapport;
using Jalbeno.Core.Forms.Plan;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Budget.Forms
{
    /// <summary>
    /// The settings of the performance budget report: the budget plan and, for this run, the grouping.
    /// </summary>
    public class PerformanceBudgetRapportSettingControl : UserControl
    {
        private readonly IPlanSettingsService m_planSettingsService;
        private readonly ComboBox m_cboPlan = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly ComboBox m_cboGroupBy = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private PerformanceBudgetRapportRuntimeSettings m_settings;

        public PerformanceBudgetRapportSettingControl(IPlanSettingsService planSettingsService)
        {
            m_planSettingsService = planSettingsService;
            m_cboGroupBy.Items.Add(string.Empty);
            foreach (var value in System.Enum.GetValues(typeof(BudgetGroupBy)))
                m_cboGroupBy.Items.Add(value);
            Controls.Add(m_cboGroupBy);
            Controls.Add(m_cboPlan);
            Height = m_cboPlan.Height + m_cboGroupBy.Height;
            if (ts_evt.aktConnection != null)
                m_cboPlan.Items.AddRange(ts_DataObject.Load<ts_DataPerformanceBudgetPlan>(ts_evt.aktConnection, "planart = @p0", (int)ts_DataPlanLayout.PlanLayoutType.PerformanceBudgetPlan).Cast<object>().ToArray());
        }

        /// <summary>
        /// The settings of one run with the chosen plan and grouping (the report adds the period to the header of the
        /// run's settings); a plan set from outside is offered in the list.
        /// </summary>
        public PerformanceBudgetRapportRuntimeSettings Settings
        {
            get
            {
                return new PerformanceBudgetRapportRuntimeSettings
                {
                    Plan = m_cboPlan.SelectedItem as ts_DataPerformanceBudgetPlan ?? m_settings.Plan,
                    RuntimeBudgetGroupBy = m_cboGroupBy.SelectedItem as BudgetGroupBy?,
                    Header = m_settings.Header,
                    Filter = m_settings.Filter ?? new ActivityFilter(),
                    CostCenters = m_settings.CostCenters,
                    PositionsWithoutCostCenters = m_settings.PositionsWithoutCostCenters
                };
            }
            set
            {
                m_settings = value;
                if (value?.Plan != null)
                {
                    if (!m_cboPlan.Items.Contains(value.Plan))
                        m_cboPlan.Items.Add(value.Plan);
                    m_cboPlan.SelectedItem = value.Plan;
                }
            }
        }
    }
}
