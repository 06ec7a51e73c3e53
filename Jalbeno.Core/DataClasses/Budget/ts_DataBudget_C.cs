using System.Collections.Generic;

namespace Jalbeno.DataClasses.Budget
{
    public class ts_DataBudget_C : List<ts_DataBudget>
    {
        /// <summary>
        /// The budgets, with the closed ones or without.
        /// </summary>
        public ts_DataBudget_C(TsDBA db, bool includeClosed)
            : base(includeClosed ? ts_DataObject.Load<ts_DataBudget>(db) : ts_DataObject.Load<ts_DataBudget>(db, "not closed"))
        {
        }
    }
}
