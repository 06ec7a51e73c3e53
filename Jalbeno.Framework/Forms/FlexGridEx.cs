using System.ComponentModel;
using C1.Win.C1FlexGrid;

namespace Jalbeno.Framework.Forms
{
    /// <summary>
    /// The program's flex grid with the settings its designers set.
    /// </summary>
    public class FlexGridEx : C1FlexGrid
    {
        public FlexGridEx()
        {
        }

        public FlexGridEx(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        public bool AllowDelete { get; set; }

        public bool AutoGenerateColumns { get; set; }

        public string ColumnInfo { get; set; }

        public HighLightEnum HighLight { get; set; }

        public KeyActionEnum KeyActionTab { get; set; }

        public FlexGridEx ParentGrid { get; set; }

        public bool ShowCursor { get; set; }

        public bool ShowErrors { get; set; }

        public bool UpdateAllSelected { get; set; }

        public bool UseExtendedMultiSelection { get; set; }
    }
}
