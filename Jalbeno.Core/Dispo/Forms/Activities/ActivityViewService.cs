/*
 * Shows the activity details dialog and deletes activities, reporting each outcome as an
 * OperationResult: a dialog closed with OK is Succeeded, any other close is Canceled, and the
 * dialog is disposed once it has closed.
 */
using System;
using System.Windows.Forms;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;

namespace Jalbeno.Dispo.Forms.Activities
{
    public class ActivityViewService : IActivityViewService
    {
        public OperationResult ShowActivityDetailsDialog(ts_DataActivity activity, bool topMost)
        {
            // TopMost is set before showing so the dialog stays above other windows when asked.
            using (var dialog = new ActivityDetailsDialog(activity) { TopMost = topMost })
            {
                return dialog.ShowDialog() == DialogResult.OK ? OperationResult.Succeeded() : OperationResult.Canceled();
            }
        }

        /// <summary>
        /// The dialog has one page for all details; the department and page name pick none.
        /// </summary>
        public OperationResult ShowActivityDetailsDialog(ts_DataActivity activity, ts_DataDepartment department, IWin32Window owner, bool topMost, string pageName)
        {
            using (var dialog = new ActivityDetailsDialog(activity) { TopMost = topMost })
            {
                return dialog.ShowDialog(owner) == DialogResult.OK ? OperationResult.Succeeded() : OperationResult.Canceled();
            }
        }

        public OperationResult DeleteActivity(ts_DataActivity activity)
        {
            try
            {
                // the casts go with the activity (on delete cascade)
                activity.Delete();
                return OperationResult.Succeeded();
            }
            catch (Exception exception)
            {
                // Any exception from Delete becomes a Failed result carrying its message, so
                // callers get a result instead of an exception.
                return OperationResult.Failed(string.Format(Resources.ActivityViewService_DeleteActivity_Failed, exception.Message));
            }
        }
    }
}
