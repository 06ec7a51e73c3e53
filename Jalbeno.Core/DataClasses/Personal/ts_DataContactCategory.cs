/*
 * A data row of the contact category table, keyed by its id, with a display name and a category
 * type.
 */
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
    /// A category of persons; its type decides how the duty roster treats them.
    /// </summary>
    [Table("ts_contactcategory", "contactcategoryid")]
    public class ts_DataContactCategory : ts_DataObject
    {
        public int ContactCategoryId { get; set; }

        public string Name { get; set; }

        public CategoryType PersonCategoryType { get; set; }

        public enum CategoryType
        {
            /// <summary>
            /// Value 0 is the default of an enum, so a category whose type is never set is
            /// Standard. This includes the new instance that ts_DataPerson.ContactCategory returns
            /// for persons without a category id.
            /// </summary>
            Standard = 0,
            Dienstplan_Kopieren = 1
        }
    }
}
