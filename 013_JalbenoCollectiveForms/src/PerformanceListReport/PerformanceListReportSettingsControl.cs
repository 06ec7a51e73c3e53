/*
 * Builds a settings panel for the performance list report: a department combo, a checked list of
 * that department's work areas, a checked list of all activity types and a landscape check box. It
 * turns their state into a PerformanceListReportSettings on request. Departments and activity
 * types are loaded once in the constructor, and the work area list is refilled from the chosen
 * department on each selection change, with every work area checked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Collective.Forms.PerformanceListReport
{
    /// <summary>
    /// Settings of the performance list: the department, its work areas, the activity types and the page orientation.
    /// Not in the first commit: written with what the report reads from it.
    /// </summary>
    public class PerformanceListReportSettingsControl : UserControl
    {
        private readonly ComboBox m_cboDepartment = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, Name = "cboDepartment" };
        private readonly CheckedListBox m_lstWorkAreas = new CheckedListBox { Dock = DockStyle.Top, CheckOnClick = true, Name = "lstWorkAreas" };
        private readonly CheckedListBox m_lstActivityTypes = new CheckedListBox { Dock = DockStyle.Top, CheckOnClick = true, Name = "lstActivityTypes" };
        private readonly CheckBox m_chkLandscape = new CheckBox { Dock = DockStyle.Top, Name = "chkLandscape", Text = Properties.Resources.PerformanceListReportSettingsControl_Landscape };

        public PerformanceListReportSettingsControl()
        {
            // Under Dock Top the control added last docks topmost, so adding in reverse order puts
            // the department combo at the top and the landscape box at the bottom.
            Controls.Add(m_chkLandscape);
            Controls.Add(m_lstActivityTypes);
            Controls.Add(m_lstWorkAreas);
            Controls.Add(m_cboDepartment);
            m_cboDepartment.Items.AddRange(ts_DataObject.Load<ts_DataDepartment>(null).OrderBy(d => d.Name).Cast<object>().ToArray());
            m_cboDepartment.SelectedIndexChanged += (s, e) => FillWorkAreas();
            foreach (var type in ts_DataObject.Load<ts_DataActivityType>(null).OrderBy(t => t.Name))
            {
                m_lstActivityTypes.Items.Add(type, false);
            }
            if (m_cboDepartment.Items.Count > 0)
            {
                // This runs after the handler is attached, so it raises SelectedIndexChanged and
                // fills the work areas for the first department; with no departments the list
                // stays empty.
                m_cboDepartment.SelectedIndex = 0;
            }
        }

        private void FillWorkAreas()
        {
            m_lstWorkAreas.Items.Clear();
            if (m_cboDepartment.SelectedItem is ts_DataDepartment department)
            {
                foreach (var workArea in department.WorkAreas.OrderBy(w => w.Sort).ThenBy(w => w.Name))
                {
                    m_lstWorkAreas.Items.Add(workArea, true);
                }
            }
        }

        /// <summary>
        /// No activity type checked: all types.
        /// </summary>
        public PerformanceListReportSettings GetSettings()
        {
            // Only checked items count. An empty type selection becomes null rather than an empty
            // list, while the work areas pass through as they are, possibly empty, and Department
            // is null when nothing is selected.
            var activityTypes = m_lstActivityTypes.CheckedItems.Cast<ts_DataActivityType>().ToList();
            return new PerformanceListReportSettings
            {
                Department = m_cboDepartment.SelectedItem as ts_DataDepartment,
                WorkAreas = m_lstWorkAreas.CheckedItems.Cast<ts_DataWorkArea>().ToList(),
                ActivityTypes = activityTypes.Count > 0 ? activityTypes : null,
                IsInLandscape = m_chkLandscape.Checked
            };
        }
    }
}
