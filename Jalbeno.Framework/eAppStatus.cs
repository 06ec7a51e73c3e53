namespace Jalbeno.Framework
{
    /// <summary>
    /// How an appointment shows its time: free, tentative or busy.
    /// </summary>
    public enum eAppStatus
    {
        Free,
        Tentative,
        Busy,
        AppStatusActive,
        AppStatusDeleted
    }
}
