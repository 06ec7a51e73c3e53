/*
 * Holds the order payment status types that ts_DataObject.Load returns for ts_evt.aktConnection,
 * read once at construction.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Budget
{
    public class ts_DataOrderPaymentStatusType_C : List<ts_DataOrderPaymentStatusType>
    {
        public ts_DataOrderPaymentStatusType_C() : base(ts_DataObject.Load<ts_DataOrderPaymentStatusType>(ts_evt.aktConnection))
        {
        }
    }
}
