/*
 * Wraps the inner date format object as the base Settings, so the base XML reading and writing
 * persist it. XmlSetting reads null if Settings holds another type.
 */
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    /// <summary>
    /// The date format of a date field.
    /// </summary>
    public class DynamicDateTimeConverterFieldSetting : ConverterFieldSettingBase
    {
        /// <summary>
        /// Starts with an empty inner setting, so XmlSetting is not null on a new instance.
        /// </summary>
        public DynamicDateTimeConverterFieldSetting()
        {
            Settings = new DynamicDateTimeConverterFieldInnerSetting();
        }

        public DynamicDateTimeConverterFieldInnerSetting XmlSetting
        {
            get { return Settings as DynamicDateTimeConverterFieldInnerSetting; }
            set { Settings = value; }
        }
    }
}
