/*
 * A dialog that, on load, builds a department time plan manager for the period and lists every
 * activity column for which the plan yields a casting role. OK first checks the user's edit right
 * in the department's owner group. It then casts, for each checked activity, every person of the
 * manager's cast list who has no cast there yet. Department must be set before the form loads.
 * Without the right, the dialog warns and closes with Cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Collective.DepartmentTimePlan;
using Jalbeno.Collective.Forms.Forms;
using Jalbeno.Collective.Forms.Properties;
using Jalbeno.Core;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;
using CoreResources = Jalbeno.Core.Properties.Resources;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    /// <summary>
    /// Lists the activities of the period in which a production with roles of the department plays; OK casts each person
    /// of the department's work areas who is not cast in a checked activity yet, in the role the plan's casting gives
    /// (EnsembleCastViewSettings.CastRole), through the cast service. Casting needs the right to cast in the plan.
    /// </summary>
    public class CastByCollectiveDialog : Form
    {
        private readonly IMessageService m_messageService;
        private readonly ICastService m_castService;
        private readonly CheckedListBox m_lstActivities = new CheckedListBox { Name = "lstActivities", Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
        /// <summary>
        /// Kept parallel to the list box items: item i there is entry i here, which Cast relies on
        /// to map checked indices back to activities.
        /// </summary>
        private readonly List<(ts_DataActivity Activity, Func<int, ts_DataRole> CastRole)> m_activities = new List<(ts_DataActivity, Func<int, ts_DataRole>)>();
        private DepartmentTimePlanManager m_manager;

        public CastByCollectiveDialog(IMessageService messageService, ICastService castService)
        {
            m_messageService = messageService;
            m_castService = castService;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 300);
            var btnOK = new Button { Name = "btnOK", Text = CoreResources.Dialog_OK, DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = CoreResources.Dialog_Cancel, DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            Controls.Add(m_lstActivities);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // The button sets the form's DialogResult to OK before Click handlers run, so Cast can
            // still replace it with Cancel. Either way the modal dialog closes.
            btnOK.Click += (s, e) => Cast();
        }

        public ts_DataDepartment Department { get; set; }

        public ts_DataSeason Season { get; set; }

        public Zeitraum Period { get; set; }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            Text = string.Format(Resources.CastByCollectiveDialog_Caption, Department.Name);
            m_manager = new DepartmentTimePlanManager(Department, m_castService, Period, null, new CollectivDispositionSettings(), null, false, false, false, false, true, null);
            // CastRole is called with 1 for each column, and columns where it returns null are
            // dropped. The function it returns later maps a person id to the role to cast.
            m_activities.AddRange(m_manager.DayCols.SelectMany(d => d.Cols).Select(c => (c.Activity, EnsembleCastViewSettings.CastRole(c.Activity, Department, 1)))
                                           .Where(a => a.Item2 != null));
            // Each line shows the start as abbreviated weekday, day.month. and 24-hour time, then
            // the type's short print name and the production title. A missing type or production
            // leaves empty text.
            m_lstActivities.Items.AddRange(m_activities.Select(a => (object)(a.Activity.Start.ToString("ddd. dd.MM. HH:mm") + " " + a.Activity.ActivityType?.ShortPrintName + " " + a.Activity.Production?.Title)).ToArray());
        }

        private void Cast()
        {
            // The right is compared as an ordered value against GroupRight.Edit. Any lower right
            // stops before anything is cast.
            if (ts_evt.Security.User.RightInGroup(Department.OwnerGroup, ts_DataPermission.ts_PermissionArea.AditDispoBeigabe) < GroupRight.Edit)
            {
                m_messageService.ShowWarning(string.Format(Resources.CastByCollectiveDialog_NoRight, Department.Name));
                DialogResult = DialogResult.Cancel;
                return;
            }
            var casts = m_manager.CastPerAuffManager;
            foreach (var (activity, castRole) in m_lstActivities.CheckedIndices.Cast<int>().Select(i => m_activities[i]))
            {
                // Persons the manager already shows as cast in this activity are skipped.
                foreach (var person in casts.Personen.Where(p => casts.GetCast(activity, p) == null))
                {
                    // The role comes from the activity's own function applied to the person's id.
                    m_castService.SetCast(activity, castRole(person.PersonId), person, 0, null, null);
                }
            }
        }
    }
}
