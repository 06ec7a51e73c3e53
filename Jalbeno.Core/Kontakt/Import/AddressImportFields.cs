/*
 * Defines the person fields that an address data import can map, each one an id plus a getter and
 * a setter over ts_DataPerson. Key fields implement IIdentityField: they only read their value to
 * find the person of a row and write nothing. Street, post code and city fields write the imported
 * text. The concrete field classes differ only in the id and the person property they use.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Import;

namespace Jalbeno.Kontakt.Import
{
    /// <summary>
    /// A text field of the person that the address data import sets.
    /// </summary>
    public abstract class PersonImportField : ImportField<ts_DataPerson>
    {
        private readonly Func<ts_DataPerson, string> m_getValue;
        private readonly Action<ts_DataPerson, string> m_setValue;

        protected PersonImportField(string importFieldId, Func<ts_DataPerson, string> getValue, Action<ts_DataPerson, string> setValue)
        {
            ImportFieldId = importFieldId;
            m_getValue = getValue;
            m_setValue = setValue;
        }

        public override string ImportFieldId { get; }

        public override void SetValue(ts_DataPerson data, string value, IDictionary<string, object> dataCache)
        {
            // The imported text replaces the property as given, including empty text, and
            // dataCache is not used.
            m_setValue(data, value);
        }

        public override string GetCurrentValue(ts_DataPerson data)
        {
            return m_getValue(data);
        }
    }

    /// <summary>
    /// A key that finds the person of a row, trimmed and ignoring case; it never writes the key it matched on. Empty
    /// values and persons without the key never match.
    /// </summary>
    public abstract class PersonKeyField : PersonImportField, IIdentityField<ts_DataPerson>
    {
        /// <summary>
        /// The setter passed to the base class does nothing, so a mapped key column never
        /// overwrites the person's key.
        /// </summary>
        protected PersonKeyField(string importFieldId, Func<ts_DataPerson, string> getValue)
            : base(importFieldId, getValue, (data, value) => { })
        {
        }

        public string FieldId => ImportFieldId;

        public bool Matches(ts_DataPerson data, string value)
        {
            var key = GetCurrentValue(data);
            // Example: a key " AB12 " and a value "ab12" match after trimming and ignoring case. A
            // null or empty value or key never matches.
            return !string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(key) && string.Equals(key.Trim(), value.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }

    class PersonnelNoField : PersonKeyField
    {
        public PersonnelNoField() : base("PERSON_PERSONNELNO", p => p.PersonnelNo)
        {
        }
    }

    class PersonMatchCodeField : PersonKeyField
    {
        public PersonMatchCodeField() : base("PERSON_MATCHCODE", p => p.MatchCode)
        {
        }
    }

    class PersonStreetField : PersonImportField
    {
        public PersonStreetField() : base("PERSON_STREET", p => p.Street, (p, v) => p.Street = v)
        {
        }
    }

    class PersonPostCodeField : PersonImportField
    {
        public PersonPostCodeField() : base("PERSON_POSTCODE", p => p.PostCode, (p, v) => p.PostCode = v)
        {
        }
    }

    class PersonCityField : PersonImportField
    {
        public PersonCityField() : base("PERSON_CITY", p => p.City, (p, v) => p.City = v)
        {
        }
    }
}
