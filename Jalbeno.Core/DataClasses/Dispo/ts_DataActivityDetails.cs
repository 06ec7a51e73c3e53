/*
 * Holds one activity's budget and sale figures and tracks edits against a snapshot. AcceptChanges
 * stores the current values of the ten editable fields in m_loaded. IsDirty compares a fresh
 * snapshot with that one element by element, and RejectChanges writes the stored values back.
 * Save(out) copies the id of the price category object into PriceCategoryId, stores the row and
 * then takes a new snapshot, so the details read as unchanged afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The budget and sale details of an activity.
    /// </summary>
    [Table("ts_activitydetails", "activitydetailsid")]
    public class ts_DataActivityDetails : ts_DataObject
    {
        /// <summary>
        /// Snapshot in the order of Values(). It is null until the first AcceptChanges or Save, and
        /// while it is null the details count as dirty.
        /// </summary>
        private object[] m_loaded;

        public int ActivityDetailsId { get; set; }
        public int ActivityId { get; set; }
        public int? PriceCategoryId { get; set; }
        public int? VisitorsQuota { get; set; }
        public int? ActualVisitors { get; set; }
        public int? NumberOfSeats { get; set; }
        public double? IncomeBestCase { get; set; }
        public double? IncomeWorstCase { get; set; }
        public double? IncomeActual { get; set; }
        public bool IncomeActualIsTemporary { get; set; }
        public double? IncomeMax { get; set; }
        public string BudgetNote { get; set; }

        public ts_DataPriceCategory PriceCategory { get; set; }
        public Ticketing.ts_DataSaleState SaleState { get; set; }
        public ts_DataSeatingPlan SpecialSeatingPlan { get; set; }
        public List<History.ts_DataFieldChangeHistory> FieldChangeHistory { get; set; } = new List<History.ts_DataFieldChangeHistory>();

        /// <summary>
        /// SequenceEqual compares with Equals, so boxed numbers compare by value: changing
        /// VisitorsQuota from 100 to 120 and back to 100 reads as clean again.
        /// </summary>
        public bool IsDirty => m_loaded == null || !m_loaded.SequenceEqual(Values());

        public void AcceptChanges() => m_loaded = Values();

        public void RejectChanges()
        {
            // Without a snapshot there is nothing to restore, so the current values stay.
            if (m_loaded == null)
            {
                return;
            }
            // Indexes follow the order of Values(), where index 0 holds the price category id as
            // resolved there. A new field needs the same position in Values() and here.
            PriceCategoryId = (int?)m_loaded[0];
            VisitorsQuota = (int?)m_loaded[1];
            ActualVisitors = (int?)m_loaded[2];
            NumberOfSeats = (int?)m_loaded[3];
            IncomeBestCase = (double?)m_loaded[4];
            IncomeWorstCase = (double?)m_loaded[5];
            IncomeActual = (double?)m_loaded[6];
            // A plain cast is possible because Values() always boxes a bool at index 7.
            IncomeActualIsTemporary = (bool)m_loaded[7];
            IncomeMax = (double?)m_loaded[8];
            BudgetNote = (string)m_loaded[9];
        }

        public bool Save(out string message)
        {
            message = string.Empty;
            // The object's id wins over the stored id; with no object, PriceCategoryId is set to
            // null.
            PriceCategoryId = PriceCategory?.PriceCategoryId;
            Save();
            // Taken after storing, so IsDirty is false until the next edit.
            AcceptChanges();
            return true;
        }

        /// <summary>
        /// Order: price category (the object's id first, else the stored id), then the nine other
        /// editable fields. RejectChanges relies on exactly this order.
        /// </summary>
        private object[] Values() => new object[] { PriceCategory?.PriceCategoryId ?? PriceCategoryId, VisitorsQuota, ActualVisitors, NumberOfSeats, IncomeBestCase, IncomeWorstCase, IncomeActual, IncomeActualIsTemporary, IncomeMax, BudgetNote };
    }
}
