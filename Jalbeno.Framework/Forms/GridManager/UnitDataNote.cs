/*
 * An immutable note: a corner of a grid unit and its text, both fixed by the constructor.
 */
namespace Jalbeno.Framework.Forms.GridManager
{
    public class UnitDataNote : IUnitDataNote
    {
        public UnitDataNote(GridManager.Corner corner, string text)
        {
            Corner = corner;
            Text = text;
        }

        public GridManager.Corner Corner { get; }

        public string Text { get; }
    }
}
