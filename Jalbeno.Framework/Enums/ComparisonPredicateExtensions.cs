/*
 * Evaluates a comparison predicate on two doubles and gives its operator sign, in the spreadsheet
 * style where not equal is "<>".
 */
namespace Jalbeno.Framework.Enums
{
    public static class ComparisonPredicateExtensions
    {
        /// <summary>
        /// "value predicate comparisonValue", e.g. Greater: 7 > 5.
        /// </summary>
        public static bool Evaluate(this ComparisonPredicate predicate, double value, double comparisonValue)
        {
            switch (predicate)
            {
                case ComparisonPredicate.Equal:
                    // Exact double comparison: 0.1 + 0.2 is not Equal to 0.3, and NaN is Equal to
                    // nothing, not even NaN.
                    return value == comparisonValue;
                case ComparisonPredicate.NotEqual:
                    return value != comparisonValue;
                case ComparisonPredicate.Less:
                    return value < comparisonValue;
                case ComparisonPredicate.LessOrEqual:
                    return value <= comparisonValue;
                case ComparisonPredicate.Greater:
                    return value > comparisonValue;
                // Any value outside the five cases, GreaterOrEqual or an undefined cast number, is
                // taken as greater or equal.
                default:
                    return value >= comparisonValue;
            }
        }

        public static string ConvertToString(this ComparisonPredicate predicate)
        {
            switch (predicate)
            {
                case ComparisonPredicate.Equal:
                    return "=";
                case ComparisonPredicate.NotEqual:
                    return "<>";
                case ComparisonPredicate.Less:
                    return "<";
                case ComparisonPredicate.LessOrEqual:
                    return "<=";
                case ComparisonPredicate.Greater:
                    return ">";
                // Undefined values give ">=" here as well, matching Evaluate.
                default:
                    return ">=";
            }
        }
    }
}
