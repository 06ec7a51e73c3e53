/*
 * A master-data condition with an id and a name; the name is its display text.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A condition of a copy (master data).
    /// </summary>
    [Table("ts_resourceobjectcondition", "resourceobjectconditionid")]
    public class ts_DataResourceObjectCondition : ts_DataClass
    {
        public int ResourceObjectConditionId { get; set; }
        public override string Name { get; set; }

        /// <summary>
        /// Equal when the ids match and this instance is not new; otherwise only the same instance
        /// counts. GetHashCode uses the id alone.
        /// </summary>
        public override bool Equals(object obj) => obj is ts_DataResourceObjectCondition other && other.ResourceObjectConditionId == ResourceObjectConditionId && !IsNew || ReferenceEquals(this, obj);

        public override int GetHashCode() => ResourceObjectConditionId;

        public override string ToString() => Name;
    }
}
