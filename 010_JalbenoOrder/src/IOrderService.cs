using Jalbeno.DataClasses.Budget;

namespace Jalbeno.Order
{
    public interface IOrderService
    {
        /// <summary>
        /// Saves the order; false with the error when it may not or could not be saved.
        /// </summary>
        bool SaveOrder(ts_DataOrder order, out string error, bool checkWriteRight);
    }
}
