/*
 * Loads the person additional data types through the global current connection when constructed
 * and holds them as a list.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersonAdditionalDataType_C : List<ts_DataPersonAdditionalDataType>
    {
        public ts_DataPersonAdditionalDataType_C()
            : base(ts_DataObject.Load<ts_DataPersonAdditionalDataType>(Global.ts_evt.aktConnection))
        {
        }
    }
}
