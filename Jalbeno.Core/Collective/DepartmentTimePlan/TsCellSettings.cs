using System.Collections.Generic;
using Jalbeno.Framework.Document;

namespace Jalbeno.Collective.DepartmentTimePlan
{
    /// <summary>
    /// The texts of a plan cell, each with its format, and the cell's style.
    /// </summary>
    public class TsCellSettings
    {
        public List<TextElement> Text { get; set; }

        public TsCellStyle CellStyle { get; set; } = new TsCellStyle();
    }
}
