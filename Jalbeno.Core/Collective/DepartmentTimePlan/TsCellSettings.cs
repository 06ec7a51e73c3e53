using System.Collections.Generic;
using Jalbeno.Framework.Document;

namespace Jalbeno.Collective.DepartmentTimePlan
{
    /// <summary>
    /// The texts of a plan cell, each with its format.
    /// </summary>
    public class TsCellSettings
    {
        public List<TextElement> Text { get; set; }
    }
}
