using System.Collections.Generic;
using System.Windows.Forms;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// The shift toolbar: the shift types of the department as labels in their colours (the view applies a shift through
    /// its menu).
    /// </summary>
    public class ShiftChooserBarControl : UserControl
    {
        private readonly ToolStrip m_toolStrip = new ToolStrip { Dock = DockStyle.Fill };

        public ShiftChooserBarControl()
        {
            Controls.Add(m_toolStrip);
        }

        public ts_DataDepartment Department { get; set; }

        public ToolStrip ToolStrip => m_toolStrip;

        public void AddShiftTypeEntries(IList<ts_DataAZTypen> shiftTypes)
        {
            m_toolStrip.Items.Clear();
            foreach (var shiftType in shiftTypes)
            {
                m_toolStrip.Items.Add(new ToolStripLabel(shiftType.ShortCut) { Tag = shiftType, ToolTipText = shiftType.Name, BackColor = shiftType.BackColorDisplay, ForeColor = shiftType.ForeColorDisplay });
            }
        }
    }
}
