/*
 * Levels of a group's access, with values rising from None (0) to EditDelete (4).
 */
namespace Jalbeno.DataClasses.Security
{
    public enum GroupRight
    {
        None,
        Read,
        Write,
        Edit,
        EditDelete
    }
}
