/*
 * Answers whether the current member holds a database role by asking ts_evt.Security.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.Core.Security
{
    public interface ISecurityService
    {
        bool IsMemberInDatabaseRole(string role);
    }

    public class SecurityService : ISecurityService
    {
        public bool IsMemberInDatabaseRole(string role) => ts_evt.Security.IsMemberInDatabaseRole(role);
    }
}
