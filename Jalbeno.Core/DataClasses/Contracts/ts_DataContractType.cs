namespace Jalbeno.DataClasses.Contracts
{
    /// <summary>
    /// The kind of a contract; CanHaveTravels says whether travels are booked for it.
    /// </summary>
    [Table("ts_contracttype", "contracttypeid")]
    public class ts_DataContractType : ts_DataObject
    {
        public int ContractTypeId { get; set; }
        public string Name { get; set; }
        public bool CanHaveTravels { get; set; }
    }
}
