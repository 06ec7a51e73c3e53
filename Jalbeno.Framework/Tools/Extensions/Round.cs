/*
 * Direction for rounding to a step: to the nearest, upward or downward.
 */
namespace Jalbeno.Framework.Tools.Extensions
{
    public enum Round
    {
        Nearest,
        Up,
        Down
    }
}
