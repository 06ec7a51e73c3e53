using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// The settings of an order export profile: the output file, its text format, the approval status of the orders
    /// to export and the status they get after the export. Separators may hold \r, \n and \t.
    /// </summary>
    public class OrderExportPlanSettings
    {
        public string OutputPath { get; set; }

        public string ColumnSeparator { get; set; } = ";";

        public string RowSeparator { get; set; } = @"\r\n";

        public string ValueDelimiter { get; set; } = "\"";

        public bool AlwaysDelimit { get; set; }

        public int? OldOrderStatusId { get; set; }

        public int? NewOrderStatusId { get; set; }

        public OrderSupplementaryDataSetting[] SupplementaryDataSettings { get; set; }

        [XmlIgnore]
        public ts_DataOrderApprovalStatus OldOrderStatus
        {
            get { return GetStatus(OldOrderStatusId); }
            set { OldOrderStatusId = value?.OrderApprovalStatusId; }
        }

        [XmlIgnore]
        public ts_DataOrderApprovalStatus NewOrderStatus
        {
            get { return GetStatus(NewOrderStatusId); }
            set { NewOrderStatusId = value?.OrderApprovalStatusId; }
        }

        private static ts_DataOrderApprovalStatus GetStatus(int? id)
        {
            return id == null ? null : ts_evt.BasicCache.GetData_C<ts_DataOrderApprovalStatus_C>(ts_BasicData.OrderApprovalStatus).FirstOrDefault(s => s.OrderApprovalStatusId == id);
        }
    }
}
