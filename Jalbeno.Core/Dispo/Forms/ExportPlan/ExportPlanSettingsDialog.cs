/*
 * The constructor reads every named IPlanSettingsPage registration from the Unity container, keeps
 * those whose name prefix parses to the plan's type, resolves them, sorts them by Sort and hosts
 * each in its own tab after handing it the plan. OK asks every page to end its edit and saves only
 * when all agree; the static helper shows the dialog and disposes it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Plan;
using Unity;

namespace Jalbeno.Dispo.Forms.ExportPlan
{
    /// <summary>
    /// Edits a plan or export profile on the settings pages registered for its plan type (IPlanSettingsPage registered
    /// under a name beginning with the type, e.g. "Export_Order.General"); OK writes every page and saves the plan.
    /// </summary>
    public class ExportPlanSettingsDialog : Form
    {
        private readonly TabControl tabPages = new TabControl { Name = "tabPages", Dock = DockStyle.Top, Height = 300 };
        private readonly Button btnOk = new Button { Name = "btnOk", Text = "OK", Location = new Point(316, 310) };
        private readonly Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(397, 310), DialogResult = DialogResult.Cancel };
        private readonly ts_DataPlanLayout m_plan;
        private readonly IPlanSettingsPage[] m_pages;

        public ExportPlanSettingsDialog(ts_DataPlanLayout plan)
        {
            m_plan = plan;
            Text = plan.Name;
            ClientSize = new Size(484, 345);
            StartPosition = FormStartPosition.CenterParent;
            var container = Dependency.Resolve<IUnityContainer>();
            // Unnamed registrations are skipped because pages are chosen by name; pages with equal
            // Sort keep registration order, as OrderBy is stable.
            m_pages = container.Registrations
                               .Where(r => r.RegisteredType == typeof(IPlanSettingsPage) && r.Name != null && IsOfType(r.Name, plan.PlanArt))
                               .Select(r => container.Resolve<IPlanSettingsPage>(r.Name))
                               .OrderBy(p => p.Sort)
                               .ToArray();
            foreach (var page in m_pages)
            {
                // The plan is set before the tab is built, so each page fills its controls from it
                // first.
                page.Plan = plan;
                var tab = new TabPage(page.Caption) { Name = page.NameIdentifier };
                // Each registered page must also be a Control; otherwise this cast throws and the
                // dialog is not built.
                var control = (Control)page;
                control.Dock = DockStyle.Fill;
                tab.Controls.Add(control);
                tabPages.TabPages.Add(tab);
            }
            Controls.AddRange(new Control[] { tabPages, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            btnOk.Click += btnOk_Click;
        }

        /// <summary>
        /// Whether the registration name begins with the plan type; type names that are aliases name the same type.
        /// </summary>
        private static bool IsOfType(string registrationName, ts_DataPlanLayout.PlanLayoutType type)
        {
            ts_DataPlanLayout.PlanLayoutType named;
            // Only the text before the first dot counts, e.g. "Export_Order.General" yields
            // "Export_Order"; a prefix that parses to no type, or to another one, is rejected.
            return Enum.TryParse(registrationName.Split('.')[0], out named) && named == type;
        }

        public static DialogResult ShowExportPlanSettingsDialog(ts_DataPlanLayout plan)
        {
            using (var dialog = new ExportPlanSettingsDialog(plan))
            {
                // Returns OK only when btnOk_Click got through; Cancel or closing the window gives
                // Cancel.
                return dialog.ShowDialog();
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // All stops at the first page returning false, leaving later pages unwritten, the plan
            // unsaved and the dialog open.
            if (!m_pages.All(p => p.EndPageEdit()))
                return;
            m_plan.Save();
            DialogResult = DialogResult.OK;
        }
    }
}
