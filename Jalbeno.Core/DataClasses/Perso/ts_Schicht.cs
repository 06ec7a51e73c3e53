namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// The three shifts of a duty roster day, 1-based. Frueh, Tag and Spaet name the first, second and
    /// third shift for the day grid.
    /// </summary>
    public enum ts_Schicht
    {
        Früh = 1,
        Spät = 2,
        Nacht = 3,
        Frueh = Früh,
        Tag = Spät,
        Spaet = Nacht
    }
}
