using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using Jalbeno.Travel.Forms.Properties;

namespace Jalbeno.Travel.Forms.Services
{
    internal partial class TravelService
    {
        /// <summary>
        /// Checks the stay's period against the other overnight stays in its apartment. Stays overlap when they share a
        /// day; one ending on the day another starts does not (its end is the start of the next day).
        /// </summary>
        public OperationResult CheckAndConfirmOverlapping(ts_DataTravelStep travelStep)
        {
            if (travelStep.Apartment == null)
            {
                return OperationResult.Succeeded();
            }
            var period = ((IAppointment)travelStep).Period;
            period.Caption = travelStep.DisplayPeriod;
            return CheckAndConfirmOverlapping(period, travelStep.Apartment, travelStep.TravelStepId);
        }

        /// <summary>
        /// Without overlapping stays in the apartment the result succeeds. Otherwise the user is asked: Yes books anyway,
        /// No fails (to choose again), Cancel cancels.
        /// </summary>
        public OperationResult CheckAndConfirmOverlapping(Zeitraum period, ts_DataLocation stage, int travelStepId)
        {
            if (stage == null)
            {
                return OperationResult.Succeeded();
            }
            var overlapping = GetOverlappingStays(period, stage, travelStepId);
            if (overlapping.Count == 0)
            {
                return OperationResult.Succeeded();
            }

            var text = string.Format(Resources.TravelService_CheckAndConfirmOverlapping_OverlapQuestion, period, stage.Name,
                Environment.NewLine + string.Join(Environment.NewLine, overlapping.Select(s => s.Travel.Person?.KeyName + " " + s.DisplayPeriod)) + Environment.NewLine);
            switch (m_messageService.AskYesNoCancelQuestion(text, Resources.TravelService_CheckAndConfirmOverlapping_OverlapCaption))
            {
                case MessageServiceResult.Yes:
                    return OperationResult.Succeeded();
                case MessageServiceResult.No:
                    return OperationResult.Failed(text);
                default:
                    return OperationResult.Canceled();
            }
        }

        /// <summary>
        /// The overnight stays in the apartment, other than the step itself, that share a day with the period.
        /// </summary>
        internal static List<ts_DataTravelStep> GetOverlappingStays(Zeitraum period, ts_DataLocation stage, int travelStepId)
        {
            return new ts_DataTravelStep_C(ts_evt.aktConnection, new TravelStepFilter { Period = period, Apartments = new[] { stage } })
                .Where(s => s.TravelStepId != travelStepId && s.StepType != null && s.StepType.IsOvernightStay)
                .Where(s => ((IAppointment)s).Period.OverlapsWith(period, PeriodComparisonType.OverlapsExclusiveBorder))
                .ToList();
        }

        /// <summary>
        /// A new, unsaved travel of the person in the best fitting owner group the user may write in; null when the user
        /// may write travels in no group.
        /// </summary>
        public ts_DataTravel GetNewTravel([NotNull] ts_DataPerson person, ts_DataOwnerGroup ownerGroup)
        {
            var group = GetBestFittingGroup(ownerGroup);
            if (group == null)
            {
                m_messageService.ShowError(Resources.TravelService_GetNewTravel_NoWriteRight);
                return null;
            }

            return new ts_DataTravel { Person = person, OwnerGroup = group };
        }

        /// <summary>
        /// A new, unsaved travel under the contract, named name.
        /// </summary>
        public ts_DataTravel GetNewTravel([NotNull] ts_DataContract contract, string name)
        {
            var travel = GetNewTravel(contract.Person, contract.Person?.BesitzerGruppe);
            if (travel != null)
            {
                travel.Contract = contract;
                travel.CostUnit = contract.CostUnit;
                travel.Description = name;
            }

            return travel;
        }

        /// <summary>
        /// Interrupts the step for the template's steps: the step ends the day before the period, the template's steps are
        /// inserted for the period, and a copy of the step continues from the day after the period (from its end when the
        /// period is an appointment period, whose end is exclusive) to the step's old end.
        /// </summary>
        public void StopOverTravelStep(ts_DataTravel travel, ts_DataTravelStep travelStepToStopOver, ts_DataTravelStepsTemplate template,
            bool isPeriodAppointmentPeriod, DatePeriod templatePeriod)
        {
            var oldEnd = travelStepToStopOver.EndDate ?? travelStepToStopOver.StartDate;
            var continuationStart = isPeriodAppointmentPeriod ? templatePeriod.End.Value : templatePeriod.End.Value.AddDays(1);

            travelStepToStopOver.EndDate = templatePeriod.Start.Value.AddDays(-1);
            travelStepToStopOver.Save();

            var inserted = template == null
                ? new List<ts_DataTravelStep>()
                : InsertTemplateStepsWithoutCheck(travel, template, templatePeriod).Values.OrderBy(s => s.Sort).ToList();

            var continuation = GetNewTravelStep(travel, new DatePeriod(continuationStart, oldEnd), travelStepToStopOver.StepType);
            continuation.Apartment = travelStepToStopOver.Apartment;
            continuation.DailyCosts = travelStepToStopOver.DailyCosts;
            continuation.PayedByTravler = travelStepToStopOver.PayedByTravler;
            continuation.Notes = Resources.TravelService_StopOverTravelStep_ContinuationNote;
            continuation.Sort = travelStepToStopOver.Sort + 1;
            continuation.Save();
            travel.TravelSteps.Add(continuation);

            if (inserted.Count > 0)
            {
                UpdateTravelStepsSort(travelStepToStopOver, inserted, continuation);
            }
        }
    }
}
