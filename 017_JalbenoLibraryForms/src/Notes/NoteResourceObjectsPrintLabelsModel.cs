using Jalbeno.Core.Forms.Printing;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Library.Forms.Notes
{
    /// <summary>
    /// Labels of score copies: signature and code by default.
    /// </summary>
    public class NoteResourceObjectsPrintLabelsModel : PrintLabelsModel<ts_DataNoteResourceObject>
    {
        public NoteResourceObjectsPrintLabelsModel()
        {
            DefaultLabelText = "[WorkVersion]\n[Name]\n[IdentificationCode]";
        }
    }
}
