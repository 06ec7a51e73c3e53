/*
 * Stores one value, as a string, of one field type for one resource, linking both by id. Each
 * navigation property queries its row on every read and writes back only the id.
 */
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The value of a resource's field.
    /// </summary>
    [Table("ts_resourcefielddata", "resourcefielddataid")]
    public class ts_DataResourceFieldData : ts_DataClass
    {
        public int ResourceFieldDataId { get; set; }
        public int ResourceId { get; set; }
        public int ResourceFieldTypeId { get; set; }
        public string DataValue { get; set; }

        public ts_DataResource Resource
        {
            get => LoadData<ts_DataResource>("resourceid = @p0", ResourceId).FirstOrDefault();
            // Setting null stores 0, because the id is a non-nullable int.
            set => ResourceId = value?.ResourceId ?? 0;
        }

        public ts_DataResourceFieldType ResourceFieldType
        {
            get => LoadData<ts_DataResourceFieldType>("resourcefieldtypeid = @p0", ResourceFieldTypeId).FirstOrDefault();
            set => ResourceFieldTypeId = value?.ResourceFieldTypeId ?? 0;
        }
    }
}
