/*
 * Holds the four page margins, each starting at 10 millimetres and set one by one.
 */
namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// Page margins in millimetres.
    /// </summary>
    public class TsPageMargins
    {
        public double Top { get; set; } = 10;

        public double Bottom { get; set; } = 10;

        public double Left { get; set; } = 10;

        public double Right { get; set; } = 10;
    }
}
