namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A kind of role (solo, chorus ...).
    /// </summary>
    [Table("ts_roletype", "roletypeid")]
    public class ts_DataRoleType : ts_DataObject
    {
        public int RoleTypeId { get; set; }
        public string Name { get; set; }

        public override string ToString() => Name;
    }
}
