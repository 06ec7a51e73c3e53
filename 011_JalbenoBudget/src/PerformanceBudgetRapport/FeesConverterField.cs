/*
 * A fee column for rows that are already budget rows, using the identity delegate.
 */
using Jalbeno.Budget.Properties;

namespace Jalbeno.Budget.PerformanceBudgetRapport
{
    public class FeesConverterField : DynamicFeesConverterField<IPerformanceBudgetRow>
    {
        public FeesConverterField(string name) : base(a => a, name, Resources.FeesConverterField_Description)
        {
        }
    }
}
