namespace Jalbeno.DataClasses.Personal
{
    public enum EmployeeOrExtern
    {
        Undefined,
        Employee,
        Extern
    }

    public class PersonFilter
    {
        public EmployeeOrExtern EmployeeOrExtern { get; set; }
    }
}
