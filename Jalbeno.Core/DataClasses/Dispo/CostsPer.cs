namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Whether a cost is planned per performance or once for the production.
    /// </summary>
    public enum CostsPer
    {
        Vorstellung,
        Produktion
    }
}
