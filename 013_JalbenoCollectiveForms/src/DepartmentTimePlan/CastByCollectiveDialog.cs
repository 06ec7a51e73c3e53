using System.Windows.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    /// <summary>
    /// Casts the department's collective in the activities of a period. The mass casting belongs to another part of the
    /// program: the dialog casts nobody and closes as canceled.
    /// </summary>
    public class CastByCollectiveDialog : Form
    {
        public CastByCollectiveDialog(IMessageService messageService, ICastService castService)
        {
        }

        public ts_DataDepartment Department { get; set; }

        public ts_DataSeason Season { get; set; }

        public Zeitraum Period { get; set; }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            DialogResult = DialogResult.Cancel;
        }
    }
}
