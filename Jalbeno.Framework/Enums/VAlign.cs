/*
 * Vertical alignment, Top by default; Middle is another name for Center.
 */
namespace Jalbeno.Framework.Enums
{
    public enum VAlign
    {
        Top,
        Center,
        Middle = Center,
        Bottom
    }
}
