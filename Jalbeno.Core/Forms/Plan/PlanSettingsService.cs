using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Core.Forms.Plan
{
    /// <summary>
    /// The fields of the data a plan type lists: for the order export profiles the order's values and the payment
    /// status's name and export code.
    /// </summary>
    public class PlanSettingsService : IPlanSettingsService
    {
        public IList<string> GetAvailableFields(ts_DataPlanLayout plan)
        {
            switch (plan.PlanArt)
            {
                case ts_DataPlanLayout.PlanLayoutType.Export_Order:
                case ts_DataPlanLayout.PlanLayoutType.Export_OrderGroup:
                    return typeof(ts_DataOrder).GetProperties()
                                               .Where(p => p.CanWrite && (p.PropertyType.IsValueType || p.PropertyType == typeof(string)))
                                               .Select(p => p.Name)
                                               .Concat(new[] { "PaymentStatus.Name", "PaymentStatus.ExportCode" })
                                               .ToList();
                default:
                    return new List<string>();
            }
        }
    }
}
