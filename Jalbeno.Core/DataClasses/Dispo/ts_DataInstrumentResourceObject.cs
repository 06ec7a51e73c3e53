namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// An instrument of the instrument store.
    /// </summary>
    public class ts_DataInstrumentResourceObject : ts_DataResourceObject
    {
        /// <summary>
        /// The person who keeps the instrument.
        /// </summary>
        public int? PersonId { get; set; }
    }
}
