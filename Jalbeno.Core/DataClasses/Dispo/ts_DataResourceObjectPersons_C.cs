/*
 * The costume links of one resource object, or an empty list from the parameterless constructor.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The costumes a piece is used in.
    /// </summary>
    public class ts_DataResourceObjectPersons_C : List<ts_DataResourceObjectPersons>
    {
        public ts_DataResourceObjectPersons_C()
        {
        }

        /// <summary>
        /// A new resource object gives an empty list without a query. A saved one loads the links
        /// whose resourceobjectid equals its id.
        /// </summary>
        public ts_DataResourceObjectPersons_C(ts_DataResourceObject resourceObject)
            : base(resourceObject.IsNew ? new List<ts_DataResourceObjectPersons>() : ts_DataClass.LoadData<ts_DataResourceObjectPersons>("resourceobjectid = @p0", resourceObject.ResourceObjectId))
        {
        }
    }
}
