using System;
using System.Windows.Forms;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Perso.Forms.EinsatzPlan
{
    /// <summary>
    /// Shows the daily department view registered under the name (a view of another part of the program) for the
    /// department's day, or for the activity when one is given.
    /// </summary>
    public class frmDailyDepartmentDataView : Form
    {
        public frmDailyDepartmentDataView(IDutyRosterManager manager, DateTime day, Enum cellPerShift, string viewName, ts_DataActivity activity)
        {
            Text = manager.Department + " " + (activity?.ToString() ?? day.ToString("d"));
            ClientSize = new System.Drawing.Size(600, 400);
            var view = (Control)Dependency.Resolve<IDailyDepartmentView>(viewName);
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
        }
    }
}
