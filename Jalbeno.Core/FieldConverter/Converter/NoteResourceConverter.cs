using System.Collections.Generic;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.FieldConverter.Converter
{
    /// <summary>
    /// The fields of a score, e.g. "[Code]", "[ResourceType]", "[WorkVersion]".
    /// </summary>
    public class NoteResourceConverter : ObjectConverter<ts_DataNoteResource>
    {
        public NoteResourceConverter(ts_DataNoteResource noteResource)
            : base(new List<ts_DataNoteResource> { noteResource })
        {
        }
    }
}
