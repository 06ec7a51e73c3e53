/*
 * Two values, Any (0) and All (1), numbered by declaration order.
 */
namespace Jalbeno.Framework
{
    public enum FlagType
    {
        Any,
        All
    }
}
