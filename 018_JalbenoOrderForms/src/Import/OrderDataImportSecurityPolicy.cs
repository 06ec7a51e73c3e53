/*
 * Grants access to the order data import view only when the current user may write orders,
 * whatever view configuration is passed in.
 */
namespace Jalbeno.Order.Forms.Import
{
    using Jalbeno.Core.Commands;
    using Jalbeno.Core.Policies;

    public class OrderDataImportSecurityPolicy : IViewSecurityPolicy
    {
        #region IViewSecurityPolicy Members

        public bool HasAccess(IViewConfiguration viewConfiguration)
        {
            return DataClasses.Global.ts_evt.Security.User.CanWriteOrders();
        }
        #endregion
    }
}
