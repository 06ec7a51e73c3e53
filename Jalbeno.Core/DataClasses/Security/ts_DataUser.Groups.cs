using System.Linq;

namespace Jalbeno.DataClasses.Security
{
    public partial class ts_DataUser
    {
        public int? PrimaryGroupId { get; set; }

        /// <summary>
        /// The user's primary owner group.
        /// </summary>
        public ts_DataOwnerGroup PrimaerGruppe => PrimaryGroupId.HasValue ? Load<ts_DataOwnerGroup>(null, "ownergroupid = @p0", PrimaryGroupId.Value).FirstOrDefault() : null;
    }
}
