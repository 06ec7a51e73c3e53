using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A group of score parts (strings, winds ...), with the parts that belong to it.
    /// </summary>
    [Table("ts_scoretype", "scoretypeid")]
    public class ts_DataScoreType : ts_DataClass
    {
        public int ScoreTypeId { get; set; }
        public override string Name { get; set; }
        public int Sort { get; set; }

        /// <summary>
        /// The links to the parts, in their order.
        /// </summary>
        public List<ts_DataScoreTypeResourceType> GetNoteResourceLinks() =>
            LoadData<ts_DataScoreTypeResourceType>("scoretypeid = @p0", ScoreTypeId).OrderBy(l => l.Sort).ToList();

        public List<ts_DataNoteResourceType> GetNoteResources() => GetNoteResourceLinks().Select(l => l.ResourceType).ToList();

        public override string ToString() => Name;
    }
}
