/*
 * Makes an order export profile of type Export_OrderGroup in the plan layout table; its Settings
 * text is the XML form of PlanSettings.
 */
namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// An order export profile (Export_OrderGroup); its settings are stored as XML.
    /// </summary>
    [Table("ts_planlayout", "planlayoutid")]
    public class ts_DataOrderPositionsExportPlan : ts_DataPlanLayout
    {
        public ts_DataOrderPositionsExportPlan()
        {
            PlanArt = PlanLayoutType.Export_OrderGroup;
        }

        public OrderExportPlanSettings PlanSettings { get; set; } = new OrderExportPlanSettings();

        public override string Settings
        {
            get { return ToXml(PlanSettings); }
            // A null or empty text gives fresh default settings, so this setter never leaves
            // PlanSettings null.
            set { PlanSettings = FromXml<OrderExportPlanSettings>(value) ?? new OrderExportPlanSettings(); }
        }
    }
}
