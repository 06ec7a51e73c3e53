/*
 * Tells whether a person is an employee or external. Undefined is 0 and so is the enum's default
 * value.
 */
namespace Jalbeno.DataClasses.Personal
{
    public enum EmployeeOrExtern
    {
        Undefined,
        Employee,
        Extern
    }
}
