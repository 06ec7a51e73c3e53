/*
 * Reuses the general plan settings page under an order-export name identifier.
 */
using Jalbeno.Dispo.Forms;

namespace Jalbeno.Order.Forms.Export
{
	public class OrderExportGeneralPlanSettingsPage : GeneralPlanSettingsPage
	{
		public override string NameIdentifier { get { return "OrderExportGeneralPlanSettingsPage"; } }
	}
}
