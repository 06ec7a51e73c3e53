/*
 * Activity type categories, with their numbers fixed explicitly at 0 to 3.
 */
namespace Jalbeno.DataClasses.Dispo
{
    public enum ActivityTypeCategory
    {
        Dienst = 0,
        Probe = 1,
        Vorstellung = 2,
        Summary = 3
    }
}
