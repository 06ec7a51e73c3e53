/*
 * Two values, None (0) and Distinct (1), numbered by declaration order.
 */
namespace Jalbeno.Framework.Extensions
{
    public enum JoinToStringOptions
    {
        None,
        Distinct
    }
}
