/*
 * Describes one kind of extra person data: its name, value kind, note and inactive flag. It also
 * maps the value kind to the .NET type that holds the value.
 */
using System;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A kind of extra data kept for persons (PersonAdditionalData) and its value type.
    /// </summary>
    [Table("personadditionaldatatype", "personadditionaldatatypeid")]
    public class ts_DataPersonAdditionalDataType : ts_DataObject
    {
        /// <summary>
        /// Implicit values follow declaration order, from Text as 0 to Lookup as 4, so inserting or
        /// reordering members changes the numbers.
        /// </summary>
        public enum ZusatzdatenTyp
        {
            Text,
            Zahl,
            Datum,
            Nachweis,
            Lookup
        }

        public int PersonAdditionalDataTypeId { get; set; }
        public string Name { get; set; }
        public ZusatzdatenTyp Typ { get; set; }
        public string Note { get; set; }
        public bool IsInactive { get; set; }

        [NotStored]
        public object FieldSettings { get; set; }

        public string FullName => Name;

        public ts_DataPersonAdditionalDataType ObjectRef => this;

        public Type NetType
        {
            get
            {
                // Zahl maps to int and Datum to DateTime. Text, Nachweis, Lookup and any value
                // outside the enum map to string.
                switch (Typ)
                {
                    case ZusatzdatenTyp.Zahl:
                        return typeof(int);
                    case ZusatzdatenTyp.Datum:
                        return typeof(DateTime);
                    default:
                        return typeof(string);
                }
            }
        }

        public override string ToString() => Name;
    }
}
