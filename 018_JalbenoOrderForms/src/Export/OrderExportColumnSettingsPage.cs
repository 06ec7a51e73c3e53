/*
 * Reuses the shared column settings page for order exports, passing the plan settings service
 * through under its own name identifier.
 */
using Jalbeno.Core.Forms.Plan;
using Jalbeno.Dispo.Forms.ExportPlan;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Order.Forms.Export
{
	public class OrderExportColumnSettingsPage : ColumnSettingsPage
	{
		public OrderExportColumnSettingsPage([NotNull] IPlanSettingsService planSettingsService)
			: base(planSettingsService)
		{ }

		public override string NameIdentifier { get { return "OrderExportColumnSettingsPage"; } }
	}
}
