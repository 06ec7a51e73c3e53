namespace Jalbeno.Framework.Forms
{
    /// <summary>
    /// A view that gives colours to its contents.
    /// </summary>
    public interface IColorGetter
    {
    }
}
