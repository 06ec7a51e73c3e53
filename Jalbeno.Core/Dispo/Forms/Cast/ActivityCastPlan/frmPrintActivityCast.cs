using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Forms.Cast.ActivityCastPlan
{
    /// <summary>
    /// The cast plan of activities (the cast plan part of the program): lists the activities of the period, of the
    /// production if one is set, each with its cast.
    /// </summary>
    public class frmPrintActivityCast : Form
    {
        private readonly IList<ts_DataActivity> m_activities;
        private readonly TextBox m_txtCast = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };

        public frmPrintActivityCast(IList<ts_DataActivity> activities, ts_DataDepartment department)
        {
            m_activities = activities;
            Text = department?.ToString();
            ClientSize = new System.Drawing.Size(500, 400);
            Controls.Add(m_txtCast);
        }

        public Zeitraum Period { get; set; }

        public ts_DataProduction Production { get; set; }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            m_txtCast.Lines = m_activities.Where(a => Period.ContainsDate(a.Start) && (Production == null || a.ProductionId == Production.ProductionId))
                                           .Select(a => a + ": " + string.Join(", ", a.GetCastWithoutCanceled())).ToArray();
        }
    }
}
