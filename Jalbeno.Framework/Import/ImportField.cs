using System.Collections.Generic;

namespace Jalbeno.Framework.Import
{
    /// <summary>
    /// A field of T that a data import can set, known by its import field id.
    /// </summary>
    public abstract class ImportField<T>
    {
        public abstract string ImportFieldId { get; }

        /// <summary>
        /// Sets the imported text; dataCache lives for one import.
        /// </summary>
        public abstract void SetValue(T data, string value, IDictionary<string, object> dataCache);

        public abstract string GetCurrentValue(T data);

        public virtual bool IsCurrentlyEmpty(T data)
        {
            return string.IsNullOrEmpty(GetCurrentValue(data));
        }
    }
}
