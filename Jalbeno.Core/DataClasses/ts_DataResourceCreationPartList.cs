using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// A part in the creation part list of a resource, e.g. the fabric of a costume, with its price if known.
    /// </summary>
    public class ts_DataResourceCreationPartList
    {
        public ts_DataResource Resource { get; set; }

        public string Description { get; set; }

        public string ReferenceNo { get; set; }

        public string Options { get; set; }

        public decimal? Price { get; set; }
    }
}
