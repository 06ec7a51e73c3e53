namespace Jalbeno.Framework.Forms.Controls
{
    /// <summary>
    /// A tree shown in a drop-down, which says what its selection reads as.
    /// </summary>
    public interface IDropDownTree
    {
        string GetDisplayText();
    }
}
