namespace Jalbeno.DataClasses.Contracts
{
    /// <summary>
    /// What a contract says about travel: whether journey and accommodation are organised by the house.
    /// </summary>
    [Table("ts_contractdetail", "contractid")]
    public class ts_DataContractDetail : ts_DataObject
    {
        public int ContractId { get; set; }
        public bool? JourneyIsOrganizedByUs { get; set; }
        public bool? AccommodationIsOrganizedByUs { get; set; }
    }
}
