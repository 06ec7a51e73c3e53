/*
 * Serves merge fields of a single record. FieldNamePrefix is stripped from a path,
 * case-insensitively, and the rest is looked up in Fields. If that fails, the path goes to the
 * first sub-converter whose key starts it. Column settings text is turned into a settings object
 * through the resolved serializer service, but only for fields that declare a SettingsType.
 * MoveNext returns true once and then false until Reset, so a merge sees exactly one record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// A converter over one record: its fields by name (with or without FieldNamePrefix, ignoring case) and the
    /// converters it hands paths under a sub-converter prefix to (e.g. "production.title").
    /// </summary>
    public abstract class ConverterBase<T> : IFieldConverter
    {
        private readonly T m_data;
        /// <summary>
        /// Set by the first MoveNext; Reset clears it so the single record can be read again.
        /// </summary>
        private bool m_moved;

        protected ConverterBase(T data)
        {
            m_data = data;
        }

        public T Data => m_data;

        /// <summary>
        /// Unless overridden, this returns a new empty dictionary on each access. Keys are matched
        /// as case-insensitive path prefixes, and the function builds the child converter from the
        /// record.
        /// </summary>
        public virtual Dictionary<string, Func<T, IConverter>> SubConverter => new Dictionary<string, Func<T, IConverter>>();

        public virtual string FieldNamePrefix => string.Empty;

        public abstract Dictionary<string, IConverterField> Fields { get; }

        /// <summary>
        /// Built anew from Fields on each call, so names appear without FieldNamePrefix.
        /// </summary>
        public IList<string> FieldNames => Fields.Keys.ToList();

        public IDictionary<string, IConverter> Regions => new Dictionary<string, IConverter>();

        public bool MoveNext()
        {
            if (m_moved)
                return false;
            m_moved = true;
            return true;
        }

        public IDictionary<string, Func<IConverter>> GetChildConverter() => null;

        public void Reset()
        {
            m_moved = false;
        }

        public IConverterField GetConverterField(string path)
        {
            // Unlike GetValue, this consults no sub-converters, so a sub-converter path gives
            // null.
            return Fields.TryGetValue(StripPrefix(path), out var field) ? field : null;
        }

        /// <summary>
        /// The fields by name with their descriptions.
        /// </summary>
        public List<KeyValuePair<string, string>> GetFieldNamesAndDescriptions(FieldNameFilterOptions options)
        {
            return Fields.Values.Select(f => new KeyValuePair<string, string>(f.Name, f.Description)).ToList();
        }

        public object GetValue(string fieldName)
        {
            string value = null;
            // Gives null when the path names nothing and also when the field itself yields null,
            // since no default is passed. Without settings, fields use their own formats.
            return GetValue(fieldName, ref value, null, null) ? value : null;
        }

        /// <summary>
        /// The text of the field at the path with the column's settings (serialized); false if the path names no
        /// field.
        /// </summary>
        public bool GetValue(string path, ref string value, string defaultValue, string settings)
        {
            // Example: with prefix "Department.", the path "department.name" becomes "name" before
            // the lookup.
            path = StripPrefix(path ?? string.Empty);
            if (Fields.TryGetValue(path, out var field))
            {
                IConverterFieldSetting setting = null;
                // Settings are deserialized only when both a settings text and a settings type
                // exist. If the result is not an IConverterFieldSetting, setting stays null and
                // the field uses its own format.
                if (!string.IsNullOrEmpty(settings) && field.SettingsType != null)
                    setting = Dependency.Resolve<IConverterFieldSettingsSerializerService>().GetSettingsObject(settings, field.SettingsType) as IConverterFieldSetting;
                // A field returning null gives the default value, but the path still counts as
                // found.
                value = field.GetValue(m_data, setting, null) ?? defaultValue;
                return true;
            }

            foreach (var sub in SubConverter)
            {
                // The first key in enumeration order that matches wins.
                if (!path.StartsWith(sub.Key, StringComparison.OrdinalIgnoreCase))
                    continue;
                // Example: key "production." with path "production.title" passes "title" to the
                // child. A null child converter or a null value returns the default and false.
                var subValue = sub.Value(m_data)?.GetValue(path.Substring(sub.Key.Length));
                value = subValue == null ? defaultValue : Convert.ToString(subValue);
                return subValue != null;
            }

            value = defaultValue;
            return false;
        }

        public string EvaluateString(string text)
        {
            // Replaces each "{name}" placeholder with a case-sensitive string.Replace. Only direct
            // fields are used, and a null value becomes an empty text.
            foreach (var name in FieldNames)
                text = text.Replace("{" + name + "}", Convert.ToString(GetValue(name)));
            return text;
        }

        private string StripPrefix(string path)
        {
            // An empty prefix leaves the path untouched, and only a leading match is removed.
            return !string.IsNullOrEmpty(FieldNamePrefix) && path.StartsWith(FieldNamePrefix, StringComparison.OrdinalIgnoreCase)
                ? path.Substring(FieldNamePrefix.Length)
                : path;
        }
    }
}
