using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace Jalbeno.DataClasses.DataAnnotations
{
    /// <summary>
    /// A date between two dates given as text in the given format.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DateRangeAttribute : RangeAttribute
    {
        public DateRangeAttribute(string minimum, string maximum, string format)
            : base(typeof(DateTime), DateTime.ParseExact(minimum, format, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"),
                   DateTime.ParseExact(maximum, format, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"))
        {
        }
    }
}
