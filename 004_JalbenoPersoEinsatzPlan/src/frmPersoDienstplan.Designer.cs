using System.Windows.Forms;
using Jalbeno.Framework.Forms.GridManager;

namespace Jalbeno.Perso.EinsatzPlan
{
    public partial class frmPersoDienstplan
    {
        internal GridView fgRoster;
        internal GridView fgTotals;
        private SplitContainer scToolbar;
        private SplitContainer scTotals;
        private MenuStrip msMenu;
        private ToolStripMenuItem tsmiView;
        private ToolStripMenuItem tsmiBedarfsplan;
        private ToolStripMenuItem cmApplyShift;
        private RosterHeaderControl rosterHeaderControl;
        private ctrlDailyNotesGrid ctrlDailyNotesGrid1;
        internal ShiftChooserBarControl shiftChooserBarControl;

        private void InitializeComponent()
        {
            fgRoster = new GridView { Dock = DockStyle.Fill, Name = "fgRoster", RowHeadersWidth = 160 };
            fgTotals = new GridView { Dock = DockStyle.Fill, Name = "fgTotals", RowHeadersWidth = 100 };
            // The shift bar keeps its toolbar's height and the totals their week (header, seven days, scroll bar)
            // when the view grows; the roster grid takes the rest.
            scToolbar = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, Name = "scToolbar", FixedPanel = FixedPanel.Panel2, Size = new System.Drawing.Size(1000, 676) };
            scToolbar.SplitterDistance = 647;
            scTotals = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, Name = "scTotals", FixedPanel = FixedPanel.Panel2, Size = new System.Drawing.Size(1000, 647) };
            scTotals.SplitterDistance = 443;
            msMenu = new MenuStrip { Name = "msMenu" };
            tsmiView = new ToolStripMenuItem("View") { Name = "tsmiView" };
            tsmiBedarfsplan = new ToolStripMenuItem("Staffing totals") { Name = "tsmiBedarfsplan", CheckOnClick = true, Checked = true };
            cmApplyShift = new ToolStripMenuItem("Apply shift") { Name = "cmApplyShift" };
            rosterHeaderControl = new RosterHeaderControl { Dock = DockStyle.Top, Name = "rosterHeaderControl", AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            ctrlDailyNotesGrid1 = new ctrlDailyNotesGrid { Dock = DockStyle.Bottom, Name = "ctrlDailyNotesGrid1", AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            shiftChooserBarControl = new ShiftChooserBarControl { Dock = DockStyle.Fill, Name = "shiftChooserBarControl" };

            SuspendLayout();
            tsmiBedarfsplan.CheckedChanged += tsmiBedarfsplan_CheckedChanged;
            tsmiView.DropDownItems.Add(tsmiBedarfsplan);
            msMenu.Items.AddRange(new ToolStripItem[] { tsmiView, cmApplyShift });
            scTotals.Panel1.Controls.Add(fgRoster);
            scTotals.Panel2.Controls.Add(fgTotals);
            scToolbar.Panel1.Controls.Add(scTotals);
            scToolbar.Panel1.Controls.Add(ctrlDailyNotesGrid1);
            scToolbar.Panel1.Controls.Add(rosterHeaderControl);
            scToolbar.Panel2.Controls.Add(shiftChooserBarControl);
            Controls.Add(scToolbar);
            Controls.Add(msMenu);
            Name = "frmPersoDienstplan";
            Size = new System.Drawing.Size(1000, 700);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
