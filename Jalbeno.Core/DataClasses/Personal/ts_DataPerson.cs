using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A person: name, mail address and birthday.
    /// </summary>
    [Table("ts_person", "personid")]
    public class ts_DataPerson : ts_DataObject
    {
        public int PersonId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public DateTime? BirthDate { get; set; }

        /// <summary>
        /// The birthday, null when unknown.
        /// </summary>
        public PersonBirthday Birthday => BirthDate.HasValue ? new PersonBirthday(BirthDate.Value) : null;

        public int? ContactCategoryId { get; set; }

        public string Fullname => (FirstName + " " + LastName).Trim();

        public ts_DataContactCategory ContactCategory => ContactCategoryId.HasValue ? DataObjectCache.Get<ts_DataContactCategory>(ContactCategoryId.Value) : new ts_DataContactCategory();

        public IList<ts_DataContract> Contracts => ts_DataObject.Load<ts_DataContract>(null, "personid = @p0", PersonId).Select(c => DataObjectCache.Merge(c)).ToList();

        public override string ToString() => Fullname;
    }
}
