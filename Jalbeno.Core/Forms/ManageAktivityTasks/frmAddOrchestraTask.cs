using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Forms;

namespace Jalbeno.Core.Forms.ManageAktivityTasks
{
    /// <summary>
    /// Edits a task of an activity (the task part of the program) in a property grid.
    /// </summary>
    public class frmAddOrchestraTask : frmProperties
    {
        public frmAddOrchestraTask(ts_DataTechnicalJob job, ts_DataActivity activity)
            : base(job)
        {
            Caption = activity?.ToString();
        }
    }
}
