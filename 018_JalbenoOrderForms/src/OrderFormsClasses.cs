// Classes that OrderSharedModule registers but that belong to other parts of the program (not in this repository):
// only the types the registrations need.
namespace Jalbeno.Order.Forms
{
    public interface IOrderListControl
    {
    }

    public class OrderListPage : IOrderListControl
    {
    }
}
