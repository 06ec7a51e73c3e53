using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalbeno.DataClasses.Security;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A plan layout or export profile: its type, name, owner group and columns. The columns are stored as XML.
    /// </summary>
    [Table("ts_planlayout", "planlayoutid")]
    public class ts_DataPlanLayout : ts_DataObject
    {
        public enum PlanLayoutType
        {
            Export_Order = 40,
            Export_OrderGroup = 41,
            // The export job's names for the same profiles.
            OrderExportPlan = Export_Order,
            InvoicingOrderExportPlan = Export_OrderGroup
        }

        public int PlanLayoutId { get; set; }

        public string Name { get; set; }

        public string Note { get; set; }

        public PlanLayoutType PlanArt { get; set; }

        public int? OwnerGroupId { get; set; }

        public string PlanArtName => PlanArt.ToString();

        /// <summary>
        /// The owner group by OwnerGroupId, from the basic cache.
        /// </summary>
        public ts_DataOwnerGroup Owner
        {
            get { return OwnerGroupId == null ? null : ts_DataOwnerGroup_C.Cached.FirstOrDefault(g => g.OwnerGroupId == OwnerGroupId); }
            set { OwnerGroupId = value?.OwnerGroupId; }
        }

        public List<PlanColumn> PlanColumns { get; set; } = new List<PlanColumn>();

        public string Columns
        {
            get { return ToXml(PlanColumns); }
            set { PlanColumns = FromXml<List<PlanColumn>>(value) ?? new List<PlanColumn>(); }
        }

        protected static string ToXml<T>(T value)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(writer, value);
            return writer.ToString();
        }

        protected static T FromXml<T>(string xml) where T : class
        {
            return string.IsNullOrEmpty(xml) ? null : (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }

        public override string ToString() => Name;
    }
}
