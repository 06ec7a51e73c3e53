/*
 * Lets the user pick the address list settings: a plan drop-down above tabs of person filter
 * controls. LoadUserSettings must run first. It fills the plans, builds the filter tabs from the
 * Unity container on its first call, and reselects the plan id stored for the user.
 * SaveUserSettings writes the selected id back. GetPlanFilter and GetPersonFilter turn the current
 * choice into the filter objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Forms;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Unity;

namespace Jalbeno.Kontakt.Addressplan
{
    /// <summary>
    /// Settings of the address list: the plan (kept per user) and the tabs of the person filter.
    /// </summary>
    public class ctrlAddressPlan : UserControl
    {
        private const string SettingSection = "AddressPlan";

        private readonly ComboBox m_cboPlan;
        private readonly TabControl m_tabFilter;
        private readonly List<IPersonsFilterControl> m_filterControls = new List<IPersonsFilterControl>();

        public ctrlAddressPlan()
        {
            m_cboPlan = new ComboBox { Name = "cboPlan", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            m_tabFilter = new TabControl { Name = "tabFilter", Dock = DockStyle.Fill, Visible = false };
            // The Fill control is added first and the Top controls after it. Docking lays out the
            // last added control first, so the label ends up above the drop-down and the tabs take
            // the remaining space.
            Controls.Add(m_tabFilter);
            Controls.Add(m_cboPlan);
            Controls.Add(new Label { Text = "Plan", Dock = DockStyle.Top, Height = 18 });
        }

        public ts_DataAddressPlan Plan
        {
            get { return m_cboPlan.SelectedItem as ts_DataAddressPlan; }
            // Plans are matched by AddressPlanId, not by reference, so an object that carries only
            // the id, like the one LoadUserSettings builds, selects the loaded plan. An id that is
            // not in the list clears the selection.
            set { m_cboPlan.SelectedItem = m_cboPlan.Items.Cast<ts_DataAddressPlan>().FirstOrDefault(p => p.AddressPlanId == value?.AddressPlanId); }
        }

        public IList<IPersonsFilterControl> FilterControls => m_filterControls;

        /// <summary>
        /// Reads the plans and the filter controls and selects the plan the user chose last.
        /// </summary>
        public void LoadUserSettings()
        {
            m_cboPlan.Items.Clear();
            m_cboPlan.Items.AddRange(ts_DataObject.Load<ts_DataAddressPlan>(ts_evt.aktConnection).Cast<object>().ToArray());
            // The tabs are built only once. Later calls reload only the plans, so the existing
            // filter controls and their state are kept.
            if (m_filterControls.Count == 0)
            {
                var container = Core.InversionOfControl.Dependency.Resolve<IUnityContainer>();
                // OfType<Control> drops any registered filter that is not a WinForms control,
                // since each filter is hosted on a tab page. The remaining filters are ordered by
                // Sort.
                foreach (var filterControl in container.ResolveAll<IPersonsFilterControl>().OfType<Control>().Cast<IPersonsFilterControl>().OrderBy(f => f.Sort))
                {
                    filterControl.LoadData();
                    var page = new TabPage(filterControl.Caption);
                    ((Control)filterControl).Dock = DockStyle.Fill;
                    page.Controls.Add((Control)filterControl);
                    m_tabFilter.TabPages.Add(page);
                    m_filterControls.Add(filterControl);
                }
                // The tab area stays hidden when no filter control is registered.
                m_tabFilter.Visible = m_tabFilter.TabPages.Count > 0;
            }
            // With no saved setting the default 0 is used, and it is selected only if a loaded
            // plan has that id.
            var planId = ts_DataSetting_C.GetUserSetting(SettingSection, "PlanId", 0);
            Plan = new ts_DataAddressPlan { AddressPlanId = planId };
        }

        public void SaveUserSettings()
        {
            // With no plan selected, 0 is stored.
            ts_DataSetting_C.SetUserSetting(SettingSection, "PlanId", Plan?.AddressPlanId ?? 0);
        }

        /// <summary>
        /// The persons of the list; with onlyWithCondition, none when no filter tab holds a condition.
        /// </summary>
        public PersonFilter GetPersonFilter(bool onlyWithCondition)
        {
            var filter = new PersonFilter();
            // Without onlyWithCondition, or once any tab holds a condition, the filter is returned
            // with no conditions at all. The tabs' own conditions are not copied into it here.
            if (onlyWithCondition && !m_filterControls.Any(f => f.HasCondition))
            {
                filter.Conditions.Add("FALSE");
            }
            return filter;
        }

        public PlanFilter GetPlanFilter()
        {
            return new PlanFilter { Plan = Plan };
        }
    }
}
