using System.Windows.Forms;

namespace Jalbeno.Core.ToolTips
{
    /// <summary>
    /// The title and icon of a kind of tooltip.
    /// </summary>
    public class ToolTipSettings
    {
        public ToolTipSettings(string toolTipTitle, ToolTipIcon toolTipIcon)
        {
            ToolTipTitle = toolTipTitle;
            ToolTipIcon = toolTipIcon;
        }

        public string ToolTipTitle { get; }

        public ToolTipIcon ToolTipIcon { get; }
    }
}
