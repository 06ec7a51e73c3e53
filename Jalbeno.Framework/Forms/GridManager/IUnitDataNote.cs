namespace Jalbeno.Framework.Forms.GridManager
{
    /// <summary>
    /// A note shown in a corner of a grid unit.
    /// </summary>
    public interface IUnitDataNote
    {
        GridManager.Corner Corner { get; }

        string Text { get; }
    }
}
