namespace Jalbeno.DataClasses
{
    /// <summary>
    /// The master data lists kept in the basic cache.
    /// </summary>
    public enum ts_DataClasses
    {
        ePersonAdditionalDataType
    }
}
