/*
 * Lets typed fields serve the untyped IConverterField interface. The explicit GetValue passes the
 * data as T, or default(T) when the object is null or of another type, to the typed override.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields.Base
{
    /// <summary>
    /// A converter field that reads its text from a record of type T.
    /// </summary>
    public abstract class ConverterFieldBase<T> : IConverterField
    {
        public abstract string Name { get; }

        public abstract string Description { get; }

        /// <summary>
        /// Null means the field takes no settings, so ConverterBase never deserializes column
        /// settings for it.
        /// </summary>
        public virtual Type SettingsType => null;

        public abstract string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary);

        string IConverterField.GetValue(object data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            return GetValue(data is T t ? t : default(T), parameter, settingsDictionary);
        }
    }
}
