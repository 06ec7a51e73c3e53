namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// An instrument of the instrument store.
    /// </summary>
    public class ts_DataInstrumentResourceObject : ts_DataResourceObject
    {
    }
}
