namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// How a department's roster is laid out.
    /// </summary>
    public class DutyRosterLayoutSettings
    {
        public enum ts_CellPerShift
        {
            nein = 0,
            ja = 1
        }

        public bool SeperateShiftNotes { get; set; }
    }
}
