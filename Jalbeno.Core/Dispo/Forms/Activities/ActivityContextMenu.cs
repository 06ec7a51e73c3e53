/*
 * Builds the activity context menu in two steps: the constructor and any caller register items
 * through AddNewItem into a private list, and CreateContextMenu then places them in Items, so
 * items registered after that call stay out of the menu until it runs again. Each opening rereads
 * the current activity to show or hide the activity-only items. Clicks run the add, edit and
 * delete handlers, which read the plan through the delegates at click time and raise their event
 * only when the step succeeded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Forms;
using Jalbeno.Dispo.Forms.Properties;

namespace Jalbeno.Dispo.Forms.Activities
{
    /// <summary>
    /// The context menu of a plan with activities: adds, edits and deletes the current activity, and holds the items the
    /// plan adds, laid out by group and place with a separator between groups. Items meant only for an activity are
    /// hidden where there is none.
    /// </summary>
    public class ActivityContextMenu : ContextMenuStrip
    {
        /// <summary>
        /// The delegates are called on each opening and click, not here, so the menu follows
        /// whatever activity, department and new-activity position the plan has at that moment.
        /// </summary>
        private readonly Func<ts_DataActivity> m_currentActivity;
        private readonly Func<ts_DataDepartment> m_department;
        private readonly Func<NewActivityInformation> m_newActivityInformation;
        private readonly IActivityService m_activityService;
        private readonly IActivityViewService m_activityViewService;
        /// <summary>
        /// Every item ever registered, hidden or not; Items is only a sorted copy rebuilt from this
        /// list by CreateContextMenu.
        /// </summary>
        private readonly List<ToolStripMenuItemEx> m_items = new List<ToolStripMenuItemEx>();

        public ActivityContextMenu(Func<ts_DataActivity> currentActivity, Func<ts_DataDepartment> department, Func<NewActivityInformation> newActivityInformation,
            IActivityService activityService, IActivityViewService activityViewService, ts_Module module, bool readOnly)
        {
            m_currentActivity = currentActivity;
            m_department = department;
            m_newActivityInformation = newActivityInformation;
            m_activityService = activityService;
            m_activityViewService = activityViewService;
            // The three built-in items get sort ids 0, 1 and 2; with readOnly they stay visible
            // but disabled. New shows even without an activity, edit and delete only with one.
            AddNewItem(Resources.ActivityContextMenu_NewActivity, 0, false, readOnly, AddActivity);
            AddNewItem(Resources.ActivityContextMenu_EditActivity, 1, true, readOnly, EditActivity);
            AddNewItem(Resources.ActivityContextMenu_DeleteActivity, 2, true, readOnly, DeleteActivity);
        }

        public event EventHandler<ActivityEventHandlerArgs> ActivityAdded;

        public event EventHandler<ActivityEventHandlerArgs> ActivityChanged;

        public event EventHandler<ActivityEventHandlerArgs> ActivityDeleted;

        /// <summary>
        /// Only records the item; it appears in the menu after the next CreateContextMenu.
        /// </summary>
        public void AddNewItem(ToolStripMenuItemEx item)
        {
            m_items.Add(item);
        }

        /// <summary>
        /// Lays out the items added so far.
        /// </summary>
        public void CreateContextMenu()
        {
            // Clearing first lets the menu be rebuilt without duplicating items.
            Items.Clear();
            // Starts empty so no separator precedes the first item; a separator goes in only where
            // the group id changes, e.g. groups 0, 0, 1 give item, item, separator, item.
            int? group = null;
            foreach (var item in m_items.OrderBy(i => i.GroupId).ThenBy(i => i.SortId))
            {
                if (group.HasValue && group != item.GroupId)
                {
                    Items.Add(new ToolStripSeparator());
                }
                group = item.GroupId;
                Items.Add(item);
            }
        }

        protected override void OnOpening(CancelEventArgs e)
        {
            // Read once per opening; items without ShowOnlyWithActivity keep whatever visibility
            // they already have.
            var hasActivity = m_currentActivity() != null;
            foreach (var item in m_items.Where(i => i.ShowOnlyWithActivity))
            {
                item.Visible = hasActivity;
            }
            base.OnOpening(e);
        }

        private void AddNewItem(string text, int sortId, bool onlyWithActivity, bool readOnly, Action action)
        {
            var item = new ToolStripMenuItemEx(text) { SortId = sortId, ShowOnlyWithActivity = onlyWithActivity, Enabled = !readOnly };
            item.Click += (s, e) => action();
            AddNewItem(item);
        }

        private void AddActivity()
        {
            // The start comes from the new-activity position, e.g. a date with IsMorning false
            // gives 19:00 that day; ActivityAdded fires only when the details dialog reports
            // success.
            var activity = m_activityService.GetNewActivity(m_newActivityInformation().Start, null);
            if (m_activityViewService.ShowActivityDetailsDialog(activity, m_department(), null, false, null).IsSucceeded)
            {
                ActivityAdded?.Invoke(this, new ActivityEventHandlerArgs(activity));
            }
        }

        private void EditActivity()
        {
            var activity = m_currentActivity();
            // Without a current activity nothing happens, as the && keeps the dialog from opening.
            if (activity != null && m_activityViewService.ShowActivityDetailsDialog(activity, m_department(), null, false, null).IsSucceeded)
            {
                ActivityChanged?.Invoke(this, new ActivityEventHandlerArgs(activity));
            }
        }

        private void DeleteActivity()
        {
            var activity = m_currentActivity();
            // The question shows the activity's text under the menu's Text as caption; no
            // activity, or any answer but Yes, ends here with no change.
            if (activity == null || MessageBox.Show(string.Format(Resources.ActivityContextMenu_DeleteActivity_Question, activity), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            var result = m_activityViewService.DeleteActivity(activity);
            // A failed delete shows its message as a warning and raises no ActivityDeleted, so
            // listeners only hear of deletes that went through.
            if (!result.IsSucceeded)
            {
                MessageBox.Show(result.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ActivityDeleted?.Invoke(this, new ActivityEventHandlerArgs(activity));
        }
    }
}
