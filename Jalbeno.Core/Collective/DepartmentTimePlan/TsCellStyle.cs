using System.Drawing;

namespace Jalbeno.Collective.DepartmentTimePlan
{
    /// <summary>
    /// The colours and the font style of a plan cell; its name names the grid style of that look, empty for the
    /// grid's own look.
    /// </summary>
    public class TsCellStyle
    {
        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public FontStyle FontStyle { get; set; }

        public override string ToString()
        {
            return BackColor.IsEmpty && ForeColor.IsEmpty && FontStyle == FontStyle.Regular
                       ? string.Empty
                       : $"Cell_{BackColor.ToArgb():X8}_{ForeColor.ToArgb():X8}_{(int)FontStyle}";
        }
    }
}
