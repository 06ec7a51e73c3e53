/*
 * Holds the instrument copies whose personid matches the given person's id, read from the database
 * once when the list is constructed.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The instruments a person keeps.
    /// </summary>
    public class ts_DataInstrumentResourceObject_C : List<ts_DataInstrumentResourceObject>
    {
        public ts_DataInstrumentResourceObject_C(TsDBA connection, ts_DataPerson person)
        {
            AddRange(ts_DataObject.Load<ts_DataInstrumentResourceObject>(connection, "personid = @p0", person.PersonId));
        }
    }
}
