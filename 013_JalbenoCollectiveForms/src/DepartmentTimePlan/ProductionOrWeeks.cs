using System.ComponentModel;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    /// <summary>
    /// The modes of the department time plan: one production of a season, a calendar week, or a
    /// period from the date pickers.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum ProductionOrWeeks
    {
        Production,
        Week,
        Month
    }
}
