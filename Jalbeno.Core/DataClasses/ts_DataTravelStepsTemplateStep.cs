/*
 * One stored step of a travel steps template, holding values that can be copied into a travel step
 * along with a DurationInPeriod.
 */
using System.Linq;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// One step of a travel steps template.
    /// </summary>
    [Table("ts_travelstepstemplatestep", "travelsteptemplatestepid")]
    public class ts_DataTravelStepsTemplateStep : ts_DataObject
    {
        public int TravelStepTemplateStepId { get; set; }
        public int TravelStepsTemplateId { get; set; }
        public int? ParentTravelStepTemplateStepId { get; set; }
        public int Sort { get; set; }
        public int? StepTypeId { get; set; }
        public bool? PayedByTravler { get; set; }
        public string Organisation { get; set; }
        public string FromLocation { get; set; }
        public string Destination { get; set; }
        public string Notes { get; set; }
        public DurationInPeriod Duration { get; set; }

        /// <summary>
        /// Not a column; another name for FromLocation.
        /// </summary>
        [NotStored]
        public string From { get => FromLocation; set => FromLocation = value; }

        /// <summary>
        /// Queried again on each access.
        /// </summary>
        public ts_DataTravelStepType StepType => StepTypeId.HasValue ? Load<ts_DataTravelStepType>(null, "steptypeid = @p0", StepTypeId.Value).FirstOrDefault() : null;

        /// <summary>
        /// Equality and hash go only by the id, so two template steps with the same id are equal
        /// whatever their other values.
        /// </summary>
        public override bool Equals(object obj) => obj is ts_DataTravelStepsTemplateStep other && other.TravelStepTemplateStepId == TravelStepTemplateStepId;

        public override int GetHashCode() => TravelStepTemplateStepId;
    }
}
