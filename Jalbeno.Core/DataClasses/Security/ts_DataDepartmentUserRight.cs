namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// Limits of a user's reading of a department's rosters: past weeks, or weeks not released.
    /// </summary>
    [Table("ts_departmentuserright", "departmentuserrightid")]
    public class ts_DataDepartmentUserRight : ts_DataObject
    {
        public int DepartmentUserRightId { get; set; }

        public int DepartmentId { get; set; }

        public int UserId { get; set; }

        public bool NoReadPastRosters { get; set; }

        public bool NoReadUnreleasedRosters { get; set; }
    }
}
