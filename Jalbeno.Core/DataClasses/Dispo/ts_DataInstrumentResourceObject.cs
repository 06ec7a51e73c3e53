namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// An instrument, kept by the person it is given to.
    /// </summary>
    [Table("instrument", "instrumentid")]
    public class ts_DataInstrumentResourceObject : ts_DataObject
    {
        public int InstrumentId { get; set; }
        public int? PersonId { get; set; }
        public string Name { get; set; }
        public string IdentificationCode { get; set; }
        public string Note { get; set; }

        public override string ToString() => Name;
    }
}
