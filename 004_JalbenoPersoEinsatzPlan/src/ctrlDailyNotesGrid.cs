using System.Windows.Forms;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// The daily notes below the roster grid; copying colours can be switched off.
    /// </summary>
    public class ctrlDailyNotesGrid : UserControl
    {
        public bool CopyColorsEnabled { get; set; }
    }
}
