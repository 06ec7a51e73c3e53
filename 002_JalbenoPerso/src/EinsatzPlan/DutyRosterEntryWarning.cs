using System.Drawing;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// A warning about a duty roster entry; a lower priority is more urgent.
    /// </summary>
    public class DutyRosterEntryWarning : IDutyRosterEntryWarning
    {
        public DutyRosterEntryWarning(string text, int priority, Color color = default(Color))
        {
            Text = text;
            Priority = priority;
            Color = color.IsEmpty ? Color.Red : color;
            ShiftIndex = -1;
        }

        public string Text { get; }

        public int Priority { get; }

        public Color Color { get; }

        public int ShiftIndex { get; set; }

        public override string ToString() => Text;
    }
}
