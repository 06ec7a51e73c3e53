namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// A group that persons, activities and basic casts belong to.
    /// </summary>
    [Table("ts_ownergroup", "ownergroupid")]
    public class ts_DataOwnerGroup : ts_DataObject
    {
        public int OwnerGroupId { get; set; }
        public string Name { get; set; }

        public override string ToString() => Name;
    }
}
