namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The planning status of an activity; SoBox and AbBox mark activities still in planning.
    /// </summary>
    public enum ts_AuffStatus
    {
        Fest = 0,
        SoBox = 1,
        AbBox = 2,
        Abgesagt = 3
    }
}
