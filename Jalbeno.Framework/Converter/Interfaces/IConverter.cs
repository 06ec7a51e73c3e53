using System;
using System.Collections.Generic;

namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>
    /// Gives the value of a template field by its name.
    /// </summary>
    public interface IConverter
    {
        string FieldNamePrefix { get; }

        /// <summary>
        /// The value of the field (name without prefix), or null when the converter has no such field.
        /// </summary>
        string GetValue(string fieldName, string format);
    }
}
