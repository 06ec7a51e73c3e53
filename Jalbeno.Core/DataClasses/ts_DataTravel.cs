/*
 * Loads and saves a person's travel and the steps that belong to it. The person and the step list
 * are loaded on first use and kept, while contract, owner group and cost unit are queried again on
 * each get. The steps are linked back to this travel instance, so saving the travel first and then
 * each step lets every step take its TravelId from the travel.
 */
using System.Collections.Generic;
using System.Linq;

using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// A travel of a person, optionally under a contract, made of steps.
    /// </summary>
    [Table("ts_travel", "travelid")]
    public class ts_DataTravel : ts_DataObject
    {
        /// <summary>
        /// Stays null until TravelSteps is first read; after that, edits to the list are what Save
        /// writes.
        /// </summary>
        private List<ts_DataTravelStep> m_travelSteps;
        private ts_DataPerson m_person;

        public int TravelId { get; set; }
        public int PersonId { get; set; }
        public int? ContractId { get; set; }
        public int? OwnerGroupId { get; set; }
        public int? CostUnitId { get; set; }
        public string Description { get; set; }

        public ts_DataPerson Person
        {
            // Loaded once and cached; a PersonId set directly afterwards does not clear the cache.
            get { return m_person ?? (m_person = Load<ts_DataPerson>(null, "personid = @p0", PersonId).FirstOrDefault()); }
            set
            {
                m_person = value;
                // Setting null leaves PersonId at 0.
                PersonId = value?.PersonId ?? 0;
            }
        }

        public ts_DataContract Contract
        {
            get { return ContractId.HasValue ? Load<ts_DataContract>(null, "contractid = @p0", ContractId.Value).FirstOrDefault() : null; }
            set { ContractId = value?.ContractId; }
        }

        public ts_DataOwnerGroup OwnerGroup
        {
            get { return OwnerGroupId.HasValue ? Load<ts_DataOwnerGroup>(null, "ownergroupid = @p0", OwnerGroupId.Value).FirstOrDefault() : null; }
            set { OwnerGroupId = value?.OwnerGroupId; }
        }

        public ts_DataCostUnit CostUnit
        {
            get { return CostUnitId.HasValue ? Load<ts_DataCostUnit>(null, "costunitid = @p0", CostUnitId.Value).FirstOrDefault() : null; }
            set { CostUnitId = value?.CostUnitId; }
        }

        public List<ts_DataTravelStep> TravelSteps
        {
            get
            {
                if (m_travelSteps == null)
                {
                    // A travel not yet saved (TravelId 0) starts with an empty list rather than
                    // querying.
                    m_travelSteps = TravelId == 0 ? new List<ts_DataTravelStep>() : Load<ts_DataTravelStep>(null, "travelid = @p0", TravelId);
                    foreach (var step in m_travelSteps)
                    {
                        step.Travel = this;
                        // Marks each freshly loaded step as unchanged, so linking it to this
                        // travel does not count as an edit.
                        step.AcceptChanges();
                    }
                }
                return m_travelSteps;
            }
        }

        /// <summary>
        /// From the first step's start to the last step's end; null without steps.
        /// </summary>
        public Zeitraum? GetTravelstepPeriod()
        {
            if (TravelSteps.Count == 0)
            {
                return null;
            }
            // Uses the steps' appointment times, so steps over days 3–5 and 4–8 give the start of
            // day 3 to the last tick of day 8.
            return new Zeitraum(TravelSteps.Min(s => s.Start), TravelSteps.Max(s => s.End));
        }

        /// <summary>
        /// Saves the travel and then its steps.
        /// </summary>
        public new bool Save()
        {
            // The travel is saved before its steps, because each step's Save copies the TravelId
            // of the travel it is linked to.
            base.Save();
            foreach (var step in TravelSteps)
            {
                step.Travel = this;
                step.Save();
            }
            return true;
        }

        public new bool Delete()
        {
            // Only the travel row is deleted here; its loaded steps are not touched.
            base.Delete();
            return true;
        }

        public override string ToString() => Description;
    }
}
