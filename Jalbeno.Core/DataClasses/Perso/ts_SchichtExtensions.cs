/*
 * Turns a shift into its display name.
 */
namespace Jalbeno.DataClasses.Perso
{
    public static class ts_SchichtExtensions
    {
        public static string ConvertToString(this ts_Schicht shift)
        {
            switch (shift)
            {
                case ts_Schicht.Früh:
                    return "Früh";
                case ts_Schicht.Spät:
                    return "Spät";
                // Any other value, including Nacht, Spaet and undefined numbers, gives "Nacht".
                // The aliases Frueh and Tag share values with Früh and Spät, so they hit those
                // cases.
                default:
                    return "Nacht";
            }
        }
    }
}
