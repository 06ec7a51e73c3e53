using System.Windows.Forms;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// The header above the roster grid; copying colours can be switched off.
    /// </summary>
    public class RosterHeaderControl : UserControl
    {
        public bool CopyColorsEnabled { get; set; }
    }
}
