using System.Linq;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Order
{
    public static class OrderUserExtensions
    {
        /// <summary>
        /// Whether one of the user's groups grants writing in the order area.
        /// </summary>
        public static bool CanWriteOrders(this ts_DataUser user)
        {
            return user.UserGroups.Any(ug => ug.PermissionArea == ts_DataPermission.ts_PermissionArea.Order && ug.HasWriteRight);
        }
    }
}
