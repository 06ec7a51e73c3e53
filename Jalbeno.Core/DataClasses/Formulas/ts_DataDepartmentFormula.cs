namespace Jalbeno.DataClasses.Formulas
{
    /// <summary>
    /// A sum column chosen for a department, on screen or for the web.
    /// </summary>
    [Table("ts_departmentformula", "departmentformulaid")]
    public class ts_DataDepartmentFormula : ts_DataObject
    {
        public int DepartmentFormulaId { get; set; }
        public int DepartmentId { get; set; }
        public int FormulaConfigurationId { get; set; }
        public bool Web { get; set; }
    }
}
