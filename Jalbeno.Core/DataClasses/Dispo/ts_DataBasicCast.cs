using System.Linq;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The standard cast of a role: position 1 plays it, higher positions are its understudies.
    /// </summary>
    [Table("basiccast", "basiccastid")]
    public class ts_DataBasicCast : ts_DataObject
    {
        public int BasicCastId { get; set; }
        public int RoleId { get; set; }
        public int PersonId { get; set; }
        public int UnderstudyPosition { get; set; }

        [NotStored]
        public ts_DataRole Role { get; set; }

        public ts_DataPerson Person => Load<ts_DataPerson>(null, "personid = @p0", PersonId).FirstOrDefault();
    }
}
