namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// Whether a person is available while having a status of a type.
    /// </summary>
    public enum AvailableStatus
    {
        NotAvailable = 0,
        VollstauendigVerfuegbar = 1
    }
}
