namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// A group that persons, activities and basic casts belong to and that owns data such as export profiles; one
    /// group is the public one.
    /// </summary>
    [Table("ts_ownergroup", "ownergroupid")]
    public class ts_DataOwnerGroup : ts_DataClass
    {
        public int OwnerGroupId { get; set; }
        public string Name { get; set; }

        public bool IsPublic { get; set; }

        public override string ToString() => Name;
    }
}
