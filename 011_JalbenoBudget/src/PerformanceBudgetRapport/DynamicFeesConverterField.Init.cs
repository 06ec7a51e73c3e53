/*
 * Builds the field from a function that maps an item to its performance budget row, plus a name
 * and a description.
 */
using System;

namespace Jalbeno.Budget.PerformanceBudgetRapport
{
    public partial class DynamicFeesConverterField<T>
    {
        public DynamicFeesConverterField(Func<T, IPerformanceBudgetRow> activityFunc, string name, string description)
        {
            m_activityFunc = activityFunc;
            m_name = name;
            m_description = description;
        }
    }
}
