using System.Linq;
using System.Windows.Forms;

namespace Jalbeno.Framework.Forms.FlexgridExtensions
{
    /// <summary>
    /// Handlers that give flex grids the program's selection behaviour.
    /// </summary>
    public static class C1FlexGridExtensions
    {
        /// <summary>
        /// A right click into one of the selected ranges keeps all of them, so a context menu acts on the whole
        /// selection; elsewhere it selects the clicked cell alone.
        /// </summary>
        public static void MouseDownSelection(object sender, MouseEventArgs e)
        {
            if (!(sender is FlexGridEx grid) || !grid.UseExtendedMultiSelection || e.Button != MouseButtons.Right)
            {
                return;
            }
            var selections = grid.MouseDownSelections;
            if (selections.Length > 1 && selections.Any(r => r.Contains(grid.MouseRow, grid.MouseCol)))
            {
                grid.SetSelections(selections);
            }
        }
    }
}
