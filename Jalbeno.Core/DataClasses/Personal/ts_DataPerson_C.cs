using System.Collections.Generic;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPerson_C : List<ts_DataPerson>
    {
        public ts_DataPerson_C()
        {
            AddRange(ts_DataObject.Load<ts_DataPerson>(null));
        }

        public ts_DataPerson_C(TsDBA db, PersonFilter filter, object parameter)
        {
            AddRange(ts_DataObject.Load<ts_DataPerson>(db));
        }
    }
}
