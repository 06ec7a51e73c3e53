/*
 * Six comparisons, each evaluated and shown by its extension methods.
 */
namespace Jalbeno.Framework.Enums
{
    public enum ComparisonPredicate
    {
        Equal,
        NotEqual,
        Less,
        LessOrEqual,
        Greater,
        GreaterOrEqual
    }
}
