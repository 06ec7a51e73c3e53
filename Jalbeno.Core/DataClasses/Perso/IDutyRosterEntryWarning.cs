using System.Drawing;

namespace Jalbeno.DataClasses.Perso
{
    public interface IDutyRosterEntryWarning
    {
        string Text { get; }

        int Priority { get; }

        Color Color { get; }

        /// <summary>
        /// The 0-based shift the warning belongs to, -1 for the whole day.
        /// </summary>
        int ShiftIndex { get; set; }
    }
}
