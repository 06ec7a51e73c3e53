/*
 * Saves an order after an optional write-right check. A missing right or a PostgreSQL error
 * becomes false plus a message.
 */
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Global;
using Jalbeno.Order.Properties;

namespace Jalbeno.Order
{
    public class OrderService : IOrderService
    {
        public bool SaveOrder(ts_DataOrder order, out string error, bool checkWriteRight)
        {
            if (checkWriteRight && !ts_evt.Security.User.CanWriteOrders())
            {
                error = Resources.OrderService_NoWriteRight;
                return false;
            }
            // Only NpgsqlException is caught; any other exception from Save reaches the caller.
            try
            {
                order.Save();
            }
            catch (Npgsql.NpgsqlException exception)
            {
                error = exception.Message;
                return false;
            }
            error = null;
            return true;
        }
    }
}
