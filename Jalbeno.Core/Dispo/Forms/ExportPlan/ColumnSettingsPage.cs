/*
 * Shows a plan's columns as a checklist and writes the checked ones back as its columns: the Plan
 * setter fills the list, and EndPageEdit, called by the settings dialog on OK, rebuilds
 * PlanColumns in list order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Forms.Plan;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Dispo.Forms;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Forms.ExportPlan
{
    /// <summary>
    /// The columns of an export profile: the plan's columns first, in their order, then the other available fields;
    /// the checked ones become the plan's columns.
    /// </summary>
    public class ColumnSettingsPage : UserControl, IPlanSettingsPage
    {
        private readonly IPlanSettingsService m_planSettingsService;
        private readonly CheckedListBox lstColumns = new CheckedListBox { Name = "lstColumns", Dock = DockStyle.Fill, CheckOnClick = true };
        private ts_DataPlanLayout m_plan;

        public ColumnSettingsPage([NotNull] IPlanSettingsService planSettingsService)
        {
            m_planSettingsService = planSettingsService;
            Controls.Add(lstColumns);
        }

        public ts_DataPlanLayout Plan
        {
            get { return m_plan; }
            set
            {
                m_plan = value;
                // Cleared before the null check, so setting Plan to null leaves an empty list.
                lstColumns.Items.Clear();
                if (value == null)
                    return;
                foreach (var column in value.PlanColumns)
                    lstColumns.Items.Add(column.FieldName, true);
                // Fields already used as columns are skipped; e.g. columns Date, Title with
                // available Title, Stage list Date and Title checked, then Stage unchecked.
                foreach (var fieldName in m_planSettingsService.GetAvailableFields(value).Where(f => value.PlanColumns.All(c => c.FieldName != f)))
                    lstColumns.Items.Add(fieldName, false);
            }
        }

        public string Caption => "Columns";

        public int Sort => 200;

        public virtual string NameIdentifier => "ColumnSettingsPage";

        public bool EndPageEdit()
        {
            if (m_plan == null)
                return true;
            var old = m_plan.PlanColumns;
            // Checked fields keep their existing PlanColumn with its settings, new ones get the
            // field name as caption, and unchecked ones drop out.
            m_plan.PlanColumns = lstColumns.CheckedItems.Cast<string>()
                                           .Select(f => old.FirstOrDefault(c => c.FieldName == f) ?? new PlanColumn { FieldName = f, Caption = f })
                                           .ToList();
            // Never blocks the dialog from saving.
            return true;
        }
    }
}
