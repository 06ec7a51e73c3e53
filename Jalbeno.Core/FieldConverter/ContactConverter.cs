/*
 * Exposes a person's full name and e-mail address as contact fields.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
    public class ContactConverter : ConverterBase<ts_DataPerson>
    {
        /// <summary>
        /// Unlike the activity lookup, this one uses the default comparer, so names match
        /// case-sensitively; each getter returns null for a null person.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[]
        {
            new DynamicConverterField<ts_DataPerson>("name", "Name", (m, s) => m?.Fullname),
            new DynamicConverterField<ts_DataPerson>("email", "E-mail address", (m, s) => m?.Email),
        }.ToDictionary(f => f.Name, f => f);

        public ContactConverter(ts_DataPerson data)
            : base(data)
        {
        }

        /// <summary>
        /// The prefix given for these fields; the keys in the lookup carry none themselves.
        /// </summary>
        public override string FieldNamePrefix => "Contact.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;
    }
}
