/*
 * A stored group of locations with names and a sort key, shown as its name.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A group of locations, e.g. the apartments of one house.
    /// </summary>
    [Table("ts_locationgroup", "locationgroupid")]
    public class ts_DataLocationGroup : ts_DataObject
    {
        public int LocationGroupId { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public int Sort { get; set; }

        /// <summary>
        /// Equality and hash code use LocationGroupId alone, so separate copies of one row match in
        /// sets and dictionaries.
        /// </summary>
        public override bool Equals(object obj) => obj is ts_DataLocationGroup other && other.LocationGroupId == LocationGroupId;

        public override int GetHashCode() => LocationGroupId;

        public override string ToString() => Name;
    }
}
