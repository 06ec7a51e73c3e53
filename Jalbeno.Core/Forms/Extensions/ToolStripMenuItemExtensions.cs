using System;
using System.Windows.Forms;

namespace Jalbeno.Core.Forms.Extensions
{
    public static class ToolStripMenuItemExtensions
    {
        /// <summary>
        /// Hands the item to the action and returns it, so a new item can be set up inside an expression.
        /// </summary>
        public static T Tee<T>(this T item, Action<T> action) where T : ToolStripItem
        {
            action(item);
            return item;
        }
    }
}
