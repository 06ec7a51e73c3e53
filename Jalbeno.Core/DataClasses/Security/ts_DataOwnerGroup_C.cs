/*
 * Lists the owner groups read through the program's current connection and picks out the public
 * one.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Security
{
    public class ts_DataOwnerGroup_C : List<ts_DataOwnerGroup>
    {
        public ts_DataOwnerGroup_C() : base(ts_DataObject.Load<ts_DataOwnerGroup>(ts_evt.aktConnection))
        {
        }

        /// <summary>
        /// The owner groups from the basic cache.
        /// </summary>
        public static ts_DataOwnerGroup_C Cached => ts_evt.BasicCache.GetData_C<ts_DataOwnerGroup_C>(ts_BasicData.OwnerGroup);

        /// <summary>
        /// First group marked IsPublic in load order, or null when none is.
        /// </summary>
        public static ts_DataOwnerGroup PublicGroup => Cached.FirstOrDefault(g => g.IsPublic);
    }
}
