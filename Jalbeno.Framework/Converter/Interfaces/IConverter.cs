using System;
using System.Collections.Generic;

namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>
    /// Hands the values of merge fields for the current record; MoveNext goes to the next record.
    /// </summary>
    public interface IConverter
    {
        bool MoveNext();

        IList<string> FieldNames { get; }

        object GetValue(string fieldName);

        /// <summary>
        /// The tables (mail merge regions) of the record by name.
        /// </summary>
        IDictionary<string, IConverter> Regions { get; }

        /// <summary>
        /// Replaces each {FieldName} in the text by the field's value.
        /// </summary>
        string EvaluateString(string text);

        /// <summary>
        /// The prefix merge fields of this converter may carry ("Prefix.Field"); also the name of its merge region.
        /// </summary>
        string FieldNamePrefix { get; }

        /// <summary>
        /// The converters of the current record's child regions by region name; null if it has none.
        /// </summary>
        IDictionary<string, Func<IConverter>> GetChildConverter();

        /// <summary>
        /// Goes back before the first record.
        /// </summary>
        void Reset();
    }
}
