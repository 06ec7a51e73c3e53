namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// The type of a contract (permanent, guest, ...).
    /// </summary>
    [Table("contracttype", "contracttypeid")]
    public class ts_DataContractType : ts_DataObject
    {
        public int ContractTypeId { get; set; }
        public string Name { get; set; }

        public override bool Equals(object obj) => obj is ts_DataContractType other && other.ContractTypeId == ContractTypeId;

        public override int GetHashCode() => ContractTypeId;

        public override string ToString() => Name;
    }
}
