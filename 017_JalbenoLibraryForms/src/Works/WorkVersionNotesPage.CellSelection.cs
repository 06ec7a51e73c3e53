using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Library.Forms.Works
{
    public partial class WorkVersionNotesPage
    {
        /// <summary>
        /// Moves to the count cell of the score, if the grid shows it.
        /// </summary>
        private void SelectNoteResourceCell(ts_DataNoteResource noteResource)
        {
            for (var row = fgData.Rows.Fixed; row < fgData.Rows.Count; row++)
            {
                for (var col = 0; col < fgData.Cols.Count; col += 2)
                {
                    if (ReferenceEquals(fgData.GetUserData(row, col), noteResource))
                    {
                        fgData.MoveTo(row, col);
                        return;
                    }
                }
            }
        }
    }
}
