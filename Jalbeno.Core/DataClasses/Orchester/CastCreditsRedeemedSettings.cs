namespace Jalbeno.DataClasses.Orchester
{
    /// <summary>
    /// Which cast credits a report shows by their redeemed mark: not redeemed (0), redeemed (1) or all.
    /// </summary>
    public enum CastCreditsRedeemedSettings
    {
        NotRedeemed = 0,
        Redeemed = 1,
        All = 2
    }
}
