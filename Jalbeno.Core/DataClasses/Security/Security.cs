/*
 * Models users, their product licences and the identity of the current session. Constructing
 * ts_Security looks up the ts_user row matching the global connection's login, ignoring case, and
 * throws if no row exists or the user is inactive. The role check and ToString query the same
 * global connection at call time. ts_DataUserLicense_C loads licences once, either all rows or
 * those of the user whose login matches the database's current_user.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// A user of the program; Login is the database login.
    /// </summary>
    [Table("ts_user")]
    public partial class ts_DataUser : ts_DataObject
    {
        public int Id { get; set; }
        public string Login { get; set; }
        public string FullUserName { get; set; }
        /// <summary>
        /// New users start active. ts_Security refuses to construct for a user whose flag is false.
        /// </summary>
        public bool Active { get; set; } = true;

        public override string ToString() => FullUserName ?? Login;
    }

    public class UserInactiveException : Exception
    {
        /// <summary>
        /// Falls back to Login when FullUserName is null, like the user's ToString.
        /// </summary>
        public UserInactiveException(ts_DataUser user)
            : base(string.Format("The user {0} is inactive and may not log in.", user.FullUserName ?? user.Login))
        {
            User = user;
        }

        public ts_DataUser User { get; }
    }

    /// <summary>
    /// The logged-in user and the database roles the login is a member of.
    /// </summary>
    public partial class ts_Security
    {
        public ts_Security()
        {
            var connection = ts_evt.aktConnection;
            var login = connection.UserName;
            // The comparison ignores case, so a connection user name that differs only in case
            // still finds the row. With several matches, the first row returned is taken.
            User = ts_DataObject.Load<ts_DataUser>(connection, "lower(login) = lower(@p0)", login).FirstOrDefault()
                   ?? throw new InvalidOperationException(string.Format("The login {0} is no user of this database.", login));
            // Checked after the lookup, so an unknown login and an inactive user raise different
            // exceptions.
            if (!User.Active)
            {
                throw new UserInactiveException(User);
            }
        }

        public ts_DataUser User { get; }

        public bool IsMemberInDatabaseRole(string role)
        {
            // An unknown role makes the exists test false, so the whole expression is false.
            // Comparing with true through Equals also treats a null result as not a member. The
            // 'member' mode of pg_has_role counts indirect membership too.
            return Equals(ts_evt.aktConnection.ExecuteScalar(
                "select exists (select 1 from pg_roles where rolname = @p0) and pg_has_role(current_user, (select oid from pg_roles where rolname = @p0), 'member')", role), true);
        }

        public override string ToString()
        {
            var connection = ts_evt.aktConnection;
            // Reads host and database name when called, so it shows the connection that is current
            // then, not the one used at construction.
            return string.Format("{0} ({1}@{2}/{3})", User.FullUserName, User.Login, connection.HostName, connection.DBName);
        }
    }

    public enum JalbenoLicenseType
    {
        LicenseType_None = 0,
        LicenseType_Limited = 1,
        LicenseType_Unlimited = 2
    }

    /// <summary>
    /// The licence of one product that a user holds.
    /// </summary>
    [Table("ts_userlicense")]
    public class ts_DataUserLicense : ts_DataObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public JalbenoProduct Product { get; set; }
        public JalbenoLicenseType LicenseType { get; set; }
    }

    /// <summary>
    /// The user licences stored in the database: all of them, or only the current user's.
    /// </summary>
    public class ts_DataUserLicense_C : IEnumerable<ts_DataUserLicense>
    {
        /// <summary>
        /// Filled only in the constructor and exposed only through enumeration.
        /// </summary>
        private readonly List<ts_DataUserLicense> m_items;

        public ts_DataUserLicense_C(TsDBA connection, bool currentUserOnly)
        {
            // The current-user filter finds the user id inside SQL by comparing ts_user.login with
            // current_user, ignoring case; a login with no ts_user row yields no licences.
            m_items = currentUserOnly
                ? ts_DataObject.Load<ts_DataUserLicense>(connection, "userid = (select id from ts_user where lower(login) = lower(current_user))")
                : ts_DataObject.Load<ts_DataUserLicense>(connection);
        }

        public IEnumerator<ts_DataUserLicense> GetEnumerator() => m_items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
