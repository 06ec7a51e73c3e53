namespace Jalbeno.DataClasses
{
    /// <summary>
    /// The reports templates are chosen for.
    /// </summary>
    public enum tsReportType
    {
        None = 0,
        tsRecepitForTravelCost = 1,
        TravelPlanningDocument = 2,
        TravelStepDocumentTemplate = 3
    }
}
