namespace Jalbeno.DataClasses.Budget
{
    /// <summary>
    /// The kinds of change made to an order.
    /// </summary>
    public enum OrderChangeType
    {
        Created,
        Changed,
        StatusChanged,
        Deleted
    }
}
