using System;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// One position of a delivery slip: a quantity lent with its rental fee and cleaning cost per unit.
    /// </summary>
    [Table("ts_resourceobjectborrow", "borrowid")]
    public class ts_DataResourceObjectBorrow : ts_DataObject
    {
        public int BorrowId { get; set; }
        public int BorrowSetId { get; set; }
        public string ResourceObjectName { get; set; }
        public string Note { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public decimal Quantity { get; set; }
        public decimal RentalFee { get; set; }
        public decimal CleaningCost { get; set; }

        public object ResourceObject => ResourceObjectName;
    }
}
