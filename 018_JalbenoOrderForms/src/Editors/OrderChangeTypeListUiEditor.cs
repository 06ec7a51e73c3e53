/*
 * Closes the generic enum list UI editor over OrderChangeType, adding no members.
 */
using Jalbeno.DataClasses.Budget;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Forms;

namespace Jalbeno.Order.Forms.Editors
{
	[UsedImplicitly]
	public class OrderChangeTypeListUiEditor : GenericEnumListUIEditor<OrderChangeType>
	{
	}
}
