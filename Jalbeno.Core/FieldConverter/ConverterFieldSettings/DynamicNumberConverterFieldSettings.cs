/*
 * Wraps a NumberValueParameter as the base Settings, so the base XML reading and writing persist
 * the number format. XmlSetting reads null if Settings holds another type.
 */
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    /// <summary>
    /// The number format of a number field.
    /// </summary>
    public class DynamicNumberConverterFieldSettings : ConverterFieldSettingBase
    {
        public DynamicNumberConverterFieldSettings()
        {
            Settings = new NumberValueParameter();
        }

        public NumberValueParameter XmlSetting
        {
            get { return Settings as NumberValueParameter; }
            set { Settings = value; }
        }
    }
}
