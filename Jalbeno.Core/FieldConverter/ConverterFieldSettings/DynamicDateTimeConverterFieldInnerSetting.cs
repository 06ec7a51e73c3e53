/*
 * Holds the date format string that a date field's column settings store.
 */
namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class DynamicDateTimeConverterFieldInnerSetting
    {
        public string DateTimeFormat { get; set; }
    }
}
