using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Security
{
    public class ts_DataPermission
    {
        /// <summary>
        /// The areas a user group grants rights in.
        /// </summary>
        public enum ts_PermissionArea
        {
            Order = 1,
            PlanLayoutArt = 2,
            Module = 3,
            Produktion = 4
        }
    }
}
