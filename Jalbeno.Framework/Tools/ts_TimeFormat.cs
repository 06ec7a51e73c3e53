/*
 * Chooses between hours-with-minutes and hours-only output in ts_DateTime.TimeFormat.
 */
namespace Jalbeno.Framework.Tools
{
    public enum ts_TimeFormat
    {
        HourMinute,
        Hour
    }
}
