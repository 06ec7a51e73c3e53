namespace Jalbeno.DataClasses
{
    /// <summary>
    /// The reports that have document templates.
    /// </summary>
    public enum tsReportType
    {
        None = 0,
        tsRecepitForTravelCost = 1,
        TravelPlanningDocument = 2,
        TravelStepDocumentTemplate = 3,
        WorkVersionNotes = 100
    }
}
