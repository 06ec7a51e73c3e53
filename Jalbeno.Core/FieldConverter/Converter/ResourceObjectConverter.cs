/*
 * Exposes score copy records to the reflection-based ObjectConverter, either as one record or as a
 * list.
 */
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.FieldConverter.Converter
{
    /// <summary>
    /// The fields of score copies, e.g. "[Name]", "[IdentificationCode]", "[Resource.Code]".
    /// </summary>
    public class ResourceObjectConverter : ObjectConverter<ts_DataNoteResourceObject>
    {
        /// <summary>
        /// Chains to the list constructor, so a single copy becomes a list of one. A null argument
        /// gives a list holding null, and Current is then null.
        /// </summary>
        public ResourceObjectConverter(ts_DataNoteResourceObject resourceObject)
            : this(new List<ts_DataNoteResourceObject> { resourceObject })
        {
        }

        public ResourceObjectConverter(IList<ts_DataNoteResourceObject> resourceObjects)
            : base(resourceObjects)
        {
        }
    }
}
