using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A part of a score type; an optional part gets a row only when a score of it exists.
    /// </summary>
    [Table("ts_scoretyperesourcetype", "scoretyperesourcetypeid")]
    public class ts_DataScoreTypeResourceType : ts_DataClass
    {
        public int ScoreTypeResourceTypeId { get; set; }
        public int ScoreTypeId { get; set; }
        public int NoteResourceTypeId { get; set; }
        public bool IsOptional { get; set; }
        public int Sort { get; set; }

        public ts_DataNoteResourceType ResourceType => LoadData<ts_DataNoteResourceType>("noteresourcetypeid = @p0", NoteResourceTypeId).FirstOrDefault();
    }
}
