/*
 * Carries the page orientation flag kept in performance budget plan settings.
 */
namespace Jalbeno.DataClasses.Plan
{
    public class ts_DataPageSettings
    {
        public bool LandScape { get; set; }
    }
}
