namespace Jalbeno.DataClasses.Orchester
{
    /// <summary>
    /// A kind of cast credit (a service owed to or by a musician).
    /// </summary>
    [Table("castcredittypes", "castcredittypeid")]
    public class ts_DataCastCreditTypes : ts_DataObject
    {
        public int CastCreditTypeId { get; set; }
        public string Name { get; set; }

        public override bool Equals(object obj) => obj is ts_DataCastCreditTypes other && other.CastCreditTypeId == CastCreditTypeId;

        public override int GetHashCode() => CastCreditTypeId;

        public override string ToString() => Name;
    }
}
