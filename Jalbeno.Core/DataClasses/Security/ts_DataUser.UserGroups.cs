/*
 * Reads the user's memberships by user id on first access and keeps the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Security
{
    public partial class ts_DataUser
    {
        /// <summary>
        /// Once filled, it is never reloaded, so later table changes stay unseen.
        /// </summary>
        private List<ts_DataUserGroup> m_userGroups;

        /// <summary>
        /// The user's group memberships, read once.
        /// </summary>
        public IList<ts_DataUserGroup> UserGroups => m_userGroups ?? (m_userGroups = ts_DataObject.Load<ts_DataUserGroup>(ts_evt.aktConnection, "userid = @p0", Id));
    }
}
