using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivityType_C : List<ts_DataActivityType>
    {
        [Flags]
        public enum ts_BaseCategorys
        {
            None = 0,
            Vorstellung = 1,
            Performance = Vorstellung,
            Probe = 2,
            Gastspiel = 4,
            Saalvermietung = 8,
            Pausenverkauf = 16,
            SonstigeVeranstaltung = 32,
            Sperre = 64,
            Presse = 128,
            OperngeschenkSchule = 256,
            OperngeschenkPerson = 512,
            Stromelektriker = 1024
        }
    }
}
