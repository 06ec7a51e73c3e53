using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Security
{
    public partial class ts_DataUser
    {
        /// <summary>
        /// Resources (instruments, scores, costumes) may be changed by the members of the database role SecurityAdmin.
        /// </summary>
        public bool CanWriteResources(ts_Module module = ts_Module.Orchestra)
        {
            return ts_evt.Security != null && ts_evt.Security.User == this && ts_evt.Security.IsMemberInDatabaseRole("SecurityAdmin");
        }
    }
}
