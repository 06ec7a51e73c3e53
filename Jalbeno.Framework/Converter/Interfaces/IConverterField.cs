using System;
using System.Collections.Generic;

namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>
    /// A field of a converter: its name, description, the type of its settings and its text for a record.
    /// </summary>
    public interface IConverterField
    {
        string Name { get; }

        string Description { get; }

        Type SettingsType { get; }

        string GetValue(object data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary);
    }
}
