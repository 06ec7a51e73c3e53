namespace Jalbeno.DataClasses.Perso
{
    [Table("ts_department", "departmentid")]
    public class ts_DataDepartment : ts_DataObject
    {
        public int DepartmentId { get; set; }
        public string Name { get; set; }

        public override string ToString() => Name;
    }

    /// <summary>
    /// A day a person is away, e.g. a free day.
    /// </summary>
    [Table("ts_absence", "absenceid")]
    public class ts_DataAbsence : ts_DataObject
    {
        public int AbsenceId { get; set; }
        public int PersonId { get; set; }
        public System.DateTime AbsenceDate { get; set; }
        public string Kind { get; set; }
    }
}
