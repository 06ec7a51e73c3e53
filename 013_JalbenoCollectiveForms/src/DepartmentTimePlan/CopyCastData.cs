using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    /// <summary>
    /// The casts of a person on an activity, as read back from copied casts.
    /// </summary>
    public class CopyCastData
    {
        public ts_DataPerson Person { get; set; }

        public ts_DataActivity Activity { get; set; }

        public IList<ts_DataCast> Cast { get; set; }
    }
}
