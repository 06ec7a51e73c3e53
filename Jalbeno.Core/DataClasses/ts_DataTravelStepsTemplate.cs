/*
 * A named template of travel steps; the template's steps are read from the database again on each
 * access and sorted by Sort.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// A named series of travel steps that can be inserted into a travel.
    /// </summary>
    [Table("ts_travelstepstemplate", "travelstepstemplateid")]
    public class ts_DataTravelStepsTemplate : ts_DataObject
    {
        public int TravelStepsTemplateId { get; set; }
        public string Name { get; set; }

        public List<ts_DataTravelStepsTemplateStep> TemplateTravelSteps =>
            Load<ts_DataTravelStepsTemplateStep>(null, "travelstepstemplateid = @p0", TravelStepsTemplateId).OrderBy(s => s.Sort).ToList();

        /// <summary>
        /// Steps without a type count as neither journey nor stay; each of these checks reloads the
        /// steps and their types.
        /// </summary>
        public bool HasAnyJourneyTravelSteps => TemplateTravelSteps.Any(s => s.StepType != null && s.StepType.IsJourney);

        public bool HasAnyOvernightStayTravelSteps => TemplateTravelSteps.Any(s => s.StepType != null && s.StepType.IsOvernightStay);

        public override string ToString() => Name;
    }
}
