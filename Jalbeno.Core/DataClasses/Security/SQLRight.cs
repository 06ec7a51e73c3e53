namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// A level of access, each including the ones below it.
    /// </summary>
    public enum SQLRight
    {
        Keine = 0,
        Lesen = 1,
        Write = 2,
        Modifizieren = 3,
        Loeschen = 4
    }
}
