using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A role of a production.
    /// </summary>
    [Table("role", "roleid")]
    public class ts_DataRole : ts_DataObject
    {
        public int RoleId { get; set; }
        public int ProductionId { get; set; }
        public string Name { get; set; }

        public ts_DataProduction Production => Load<ts_DataProduction>(null, "productionid = @p0", ProductionId).FirstOrDefault();

        public override string ToString() => Name;
    }
}
