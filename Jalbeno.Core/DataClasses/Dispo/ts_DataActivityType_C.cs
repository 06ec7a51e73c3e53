/*
 * A list of activity types. The parameterless constructor leaves it empty; the other fills it with
 * every row read through the connection. It also defines the base-category flags used by
 * ts_DataActivityType.BaseCategory and by the activity filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivityType_C : List<ts_DataActivityType>
    {
        /// <summary>
        /// Each value is its own bit, so categories combine with |. Vorstellung and Probe share the
        /// values of Performance and Rehearsal, so they are the same flags under other names.
        /// </summary>
        [Flags]
        public enum ts_BaseCategorys
        {
            None = 0,
            Performance = 1,
            Vorstellung = Performance,
            Rehearsal = 2,
            Probe = Rehearsal,
            Other = 4,
            Gastspiel = 8,
            Saalvermietung = 16,
            Pausenverkauf = 32,
            SonstigeVeranstaltung = 64,
            Sperre = 128,
            Presse = 256,
            OperngeschenkSchule = 512,
            OperngeschenkPerson = 1024,
            Stromelektriker = 2048
        }

        public ts_DataActivityType_C()
        {
        }

        public ts_DataActivityType_C(TsDBA connection)
        {
            AddRange(new ts_DataQuery().Load<ts_DataActivityType>(connection));
        }
    }
}
