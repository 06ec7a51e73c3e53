/*
 * Horizontal alignment; Left is the default of an unset format.
 */
namespace Jalbeno.Framework.Enums
{
    public enum HAlign
    {
        Left,
        Center,
        Right
    }
}
