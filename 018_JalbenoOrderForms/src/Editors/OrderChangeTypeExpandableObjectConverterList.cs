/*
 * Specializes the generic expandable object converter list for OrderChangeType, adding no members.
 */
using Jalbeno.DataClasses.Budget;
using Jalbeno.Framework;
using Jalbeno.Framework.Forms;

namespace Jalbeno.Order.Forms.Editors
{
	public class OrderChangeTypeExpandableObjectConverterList : GenericExpandableObjectConverterList<OrderChangeType>
	{
	}
}
