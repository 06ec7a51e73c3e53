namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// An order export profile (Export_Order); its settings are stored as XML.
    /// </summary>
    [Table("ts_planlayout", "planlayoutid")]
    public class ts_DataOrderExportPlan : ts_DataPlanLayout
    {
        public ts_DataOrderExportPlan()
        {
            PlanArt = PlanLayoutType.Export_Order;
        }

        public OrderExportPlanSettings PlanSettings { get; set; } = new OrderExportPlanSettings();

        public override string Settings
        {
            get { return ToXml(PlanSettings); }
            set { PlanSettings = FromXml<OrderExportPlanSettings>(value) ?? new OrderExportPlanSettings(); }
        }
    }
}
