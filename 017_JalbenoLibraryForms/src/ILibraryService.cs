using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Library.Forms.Notes;

namespace Jalbeno.Library.Forms
{
    /// <summary>
    /// The score library's rules: deleting scores and copies, automatic codes, labels, copies made in bulk and mails
    /// to borrowers.
    /// </summary>
    public interface ILibraryService
    {
        bool SetAutomaticCodeInName { get; set; }

        bool SetAutomaticCodeInCode { get; set; }

        bool ShowAutomaticallyAddScoreResourceObjectsDialog { get; set; }

        void SendAttachmentsToBorrowers(IList<ts_DataNoteResourceObject> noteResourceObjects);

        bool DeleteNoteResourceObject(ts_DataNoteResourceObject noteResourceObject);

        bool DeleteNoteResource(ts_DataNoteResource noteResource);

        void PrintLabels(List<ts_DataNoteResourceObject> notes);

        string GetAutomaticCode(ts_DataNoteResourceObject note);

        bool IsAutomaticCodeFormatSetup();

        bool AddScoreResourceObjects(ts_DataNoteResource scoreResource, ScoreResourceObjectCreationParameters parameters);
    }
}
