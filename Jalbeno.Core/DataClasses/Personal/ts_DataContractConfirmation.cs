namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A contract document (confirmation) of a person.
    /// </summary>
    [Table("ts_contractconfirmation", "contractconfirmationid")]
    public class ts_DataContractConfirmation : ts_DataObject
    {
        public int ContractConfirmationId { get; set; }
    }
}
