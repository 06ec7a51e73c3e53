/*
 * Handles travels and their travel steps for a WinForms client. It asks questions through the
 * injected message service and creates unsaved steps from the data cache. It expands a step
 * template into saved steps placed inside a chosen date period. It opens modal detail and
 * selection dialogs and builds menu items for choosing a template. It also mail-merges Word
 * templates into documents that are saved or mailed through the output and mailer services.
 * Template insertion runs the overnight-stay overlap check first, then either stops over the one
 * conflicting stay or inserts the template steps and links their parent relations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Documents;
using Jalbeno.Core.Forms.Views;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.Converter.Contract;
using Jalbeno.Core.FieldConverter.Converter.Person;
using Jalbeno.Core.IntegratedService;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Services;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Contracts;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Forms.TaskDialog;
using Jalbeno.Framework.Localization;
using Jalbeno.Framework.Mail;
using Jalbeno.Framework.Tools;
using Jalbeno.Kontakt.Contracts.Travel;
using Jalbeno.Travel.Forms.Accommodation;
using Jalbeno.Travel.Forms.DetailViews;
using Jalbeno.Travel.Forms.Properties;

namespace Jalbeno.Travel.Forms.Services
{
    internal partial class TravelService : ITravelService
    {
        /// <summary>
        /// These three services are the only state the class holds; they are set once in the
        /// constructor and every dialog, document and mail operation goes through them.
        /// </summary>
        private readonly IMessageService m_messageService;
        private readonly IDocumentOutputService m_documentOutputService;
        private readonly IMailerService m_mailerService;

        /// <summary>
        /// The services are stored without null checks, so a missing service only fails when a
        /// method first calls into it.
        /// </summary>
        public TravelService(IMessageService messageService,
            IDocumentOutputService documentOutputService,
            IMailerService mailerService)
        {
            m_messageService = messageService;
            m_documentOutputService = documentOutputService;
            m_mailerService = mailerService;
        }

        /// <summary>
        /// Returns whether a template may be inserted for the period, and may name one existing
        /// stay to stop over. Only overnight-stay steps that overlap the period count. No conflict
        /// passes silently. Several conflicts ask yes/no, and Yes inserts without a stop-over. One
        /// stay that fully contains the period asks yes/no/cancel. One stay that only partly
        /// overlaps asks yes/no.
        /// </summary>
        private bool CheckTravelStepsForInsert([CanBeNull] out ts_DataTravelStep travelStepToStopOver, IEnumerable<ts_DataTravelStep> currentTravelSteps,
            DatePeriod periodForInsert)
        {
            // An out parameter must be assigned on every return path; null means a plain insert
            // without a stop-over.
            travelStepToStopOver = null;

            var overlappingTravelSteps = GetOverlappingTravelSteps(currentTravelSteps, periodForInsert, 
                step => step.StepType.IsOvernightStay);

            if (overlappingTravelSteps.Count == 0)
            {
                return true;
            }

            if (overlappingTravelSteps.Count > 1)
            {
                var dr1 = m_messageService.AskYesNoQuestion(Resources.TravelService_CheckTravelStepsForInsert_ConflictingAccommodationsFoundText, 
                    Resources.TravelService_CheckTravelStepsForInsert_FoundConflictsCaption);
                if (dr1 == MessageServiceResult.Yes)
                {
                    return true;
                }

                return false;
            }

            var overlappingTravelStep = overlappingTravelSteps[0];

            // Containment is tested before plain overlap because a containing stay also overlaps.
            // With an existing stay from the 1st to the 10th, inserting the 3rd–5th takes this
            // branch, while inserting the 8th–12th falls through to the overlap branch below.
            if (overlappingTravelStep.Period.ContainsPeriod(periodForInsert))
            {
                var dr =
                    m_messageService.AskYesNoCancelQuestion(Resources.TravelService_CheckTravelStepsForInsert_ConflictingAccommodationsFoundText2, 
                        Resources.TravelService_CheckTravelStepsForInsert_FoundConflictCaption);
                // Any answer other than Yes or Cancel refuses the insert; Cancel still returns
                // true, but without setting a stop-over step.
                if (!dr.IsFlaggedWith(FlagType.Any, MessageServiceResult.Yes, MessageServiceResult.Cancel))
                {
                    return false;
                }

                if (dr == MessageServiceResult.Yes)
                {
                    travelStepToStopOver = overlappingTravelStep;
                }

                return true;
            }

            if (overlappingTravelStep.Period.OverlapsWith(periodForInsert))
            {
                var dr2 = m_messageService.AskYesNoQuestion(Resources.TravelService_CheckTravelStepsForInsert_ConflictingAccommodationsFoundText3,
                    Resources.TravelService_CheckTravelStepsForInsert_FoundConflictCaption);
                if (dr2 == MessageServiceResult.Yes)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Asks for confirmation using the step's string form and returns true whenever the user
        /// says Yes, even if the delete itself fails. Only a successful delete removes the step
        /// from its travel's list. When that leaves the travel with no steps, the travel is deleted
        /// as well.
        /// </summary>
        public bool DeleteTravelStep([NotNull] ts_DataTravelStep travelStep)
        {
            var result = m_messageService.AskYesNoQuestion(
                string.Format(Resources.TravelService_DeleteTravelStep_ConfirmationQuestion, travelStep),
                Resources.TravelService_DeleteTravelStep_ConfirmationWord);
            if (result == MessageServiceResult.Yes)
            {
                // The parent travel is read before the step is deleted so it is still at hand for
                // removing the step and for the empty check.
                var travel = travelStep.Travel;
                if (travelStep.Delete())
                {
                    travel.TravelSteps.Remove(travelStep);
                    if (travel.TravelSteps.Count == 0)
                    {
                        travel.Delete();
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false only when the overlap check refuses the insert. Otherwise the template is
        /// applied either as a stop-over of the single containing stay or as a plain insert, and
        /// the method returns true.
        /// </summary>
        [LocalizationRequired]
        public bool InsertTemplateStepsWithCheck(ts_DataTravel travel, ts_DataTravelStepsTemplate template, DatePeriod templatePeriod)
        {
            if (!CheckTravelStepsForInsert(out ts_DataTravelStep travelStepToStopOver, travel.TravelSteps, templatePeriod))
            {
                return false;
            }

            if (travelStepToStopOver != null)
            {
                StopOverTravelStep(travel, travelStepToStopOver, template, false, templatePeriod);
            }
            else
            {
                InsertTemplateStepsWithoutCheck(travel, template, templatePeriod);
            }

            return true;
        }

        /// <summary>
        /// Filters on period overlap first and then on the optional predicate. ToList materialises
        /// the result so callers can use Count and index into it without re-running the query.
        /// </summary>
        private List<ts_DataTravelStep> GetOverlappingTravelSteps(IEnumerable<ts_DataTravelStep> travelSteps, DatePeriod templatePeriod,
            Func<ts_DataTravelStep, bool> additionalCondition = null)
        {
            var overlappingTravelSteps = travelSteps.Where(ts => ts.Period.OverlapsWith(templatePeriod));

            if (additionalCondition != null)
            {
                overlappingTravelSteps = overlappingTravelSteps.Where(additionalCondition);
            }

            return overlappingTravelSteps.ToList();
        }

        /// <summary>
        /// Places the step after the stop-over one average step past the last inserted template
        /// step, and moves the stop-over step itself. With inserted sorts 10, 20, 30 the average is
        /// 10, so the after-step gets 40 and the stop-over step gets 10 − 10 = 0. The inserted list
        /// must not be empty, because First and Last are read directly.
        /// </summary>
        private void UpdateTravelStepsSort(ts_DataTravelStep stopOverTravelStep, 
            List<ts_DataTravelStep> insertedTravelStepsFromTemplate, ts_DataTravelStep insertedTravelStepAfterStopOver)
        {
            var averageIncrease = GetAverageSortIncrease(insertedTravelStepsFromTemplate);

            insertedTravelStepAfterStopOver.Sort = averageIncrease + insertedTravelStepsFromTemplate.Last().Sort;
            insertedTravelStepAfterStopOver.Save();

            var newSortStopOverTravelStep = averageIncrease - insertedTravelStepsFromTemplate.First().Sort;
            // Negative results are clamped to 0. For example, sorts 30, 35 give an average of 5,
            // and 5 − 30 = −25 becomes 0.
            stopOverTravelStep.Sort = newSortStopOverTravelStep > 0 ? newSortStopOverTravelStep : 0;
            stopOverTravelStep.Save();
        }

        /// <summary>
        /// Only the first and last entries are read, so the result assumes the list is already in
        /// sort order. An empty list gives 0, and a single step gives its own sort value.
        /// </summary>
        private int GetAverageSortIncrease([NotNull] IList<ts_DataTravelStep> travelSteps)
        {
            switch (travelSteps.Count)
            {
                case 0:
                    return 0;
                case 1:
                    return travelSteps.First().Sort;
                default:
                    // Integer division truncates the result. Sorts 1, 4, 8 give (8 − 1) / 2 = 3,
                    // and a descending list would give a negative value that is clamped to 0.
                    var increase = (travelSteps.Last().Sort - travelSteps.First().Sort) / (travelSteps.Count - 1);
                    return increase < 0 ? 0 : increase;
            }
        }

        /// <summary>
        /// No dialog opens when the two periods do not intersect. The dialog is limited to the
        /// possible period and starts on the intersection. The name is written back through the ref
        /// parameter only on OK, so a cancelled dialog leaves it unchanged.
        /// </summary>
        public DatePeriod? ShowAddTemplateStepsDialog(Zeitraum possiblePeriod, Zeitraum preSelectedPeriod, ref string name)
        {
            var overlappingPeriod = possiblePeriod.GetOverlappingPeriod(preSelectedPeriod);
            if (overlappingPeriod == null)
            {
                return null;
            }

            var dialog = new AddTemplateStepsDialog(possiblePeriod) { Period = overlappingPeriod.Value, TravelName = name };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                name = dialog.TravelName;
                return DatePeriod.GetDatePeriodFromDateTimePeriod(dialog.Period);
            }

            return null;
        }

        public void ShowTravel(ts_DataTravel travel)
        {
            var frm = new frmContractTravelDetails(travel);
            frm.ShowDialog();
        }

        public void ShowTravelsOfContract(ts_DataContract contract)
        {
            var frm = new frmContractTravelDetails(contract);
            frm.ShowDialog();
        }

        /// <summary>
        /// A travel with no contract shows all travels of its person within the period. With a
        /// contract, the contract's travels are shown and the period is not passed on.
        /// </summary>
        public void ShowTravelsOfContractOrPerson(ts_DataTravel travel, DatePeriod datePeriod)
        {
            if (travel.Contract == null)
            {
                ShowTravelsOfPerson(travel.Person, datePeriod);
            }
            else
            {
                ShowTravelsOfContract(travel.Contract);
            }
        }

        public void ShowTravelsOfPerson(ts_DataPerson person, DatePeriod datePeriod)
        {
            var frm = new frmContractTravelDetails(person, datePeriod.ToDate_DateTimePeriod());
            frm.ShowDialog();
        }

        /// <summary>
        /// Shows the rent dialog repeatedly until the overlap check succeeds. The same dialog
        /// instance is reused, so the user's last entries stay in place between rounds. Cancelling
        /// the dialog or the overlap confirmation returns null, and so does failing to create the
        /// travel.
        /// </summary>
        public ts_DataTravel AddRentAccommodation(Zeitraum possiblePeriod, Zeitraum preSelectedPeriod, ts_DataLocation preSelectedStage)
        {
            var overlappingPeriod = possiblePeriod.GetOverlappingPeriod(preSelectedPeriod);
            if (overlappingPeriod == null)
            {
                return null;
            }

            var dialog = new AddAccommodationRentDialog {Period = overlappingPeriod.Value, Stage = preSelectedStage};
            OperationResult overlapResult;
            do
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                var accommodationPeriodTemp = new Zeitraum(dialog.Period.Start, dialog.Period.End.AddDays(1)) {Caption = dialog.Period.ToString()};
                overlapResult = CheckAndConfirmOverlapping(accommodationPeriodTemp, dialog.Stage, 0);
                if (overlapResult.CanceledByUser)
                {
                    return null;
                }
            } while (!overlapResult.Success);

            var newTravel = GetNewTravel(dialog.Person, Properties.Resources.TravelService_AddRentAccommodation_TravelName);

            if (newTravel != null)
            {
                // The step is not saved on its own here; it is added to the new travel, and only
                // the travel is saved.
                var newTravelStep = GetNewTravelStep(newTravel, new Zeitraum(dialog.Period.Start, dialog.Period.End.AddDays(1)), dialog.TravelStepType);
                newTravelStep.Notes = dialog.Description;
                newTravelStep.Apartment = dialog.Stage;

                newTravel.TravelSteps.Add(newTravelStep);
                newTravel.Save();
                return newTravel;
            }

            return null;
        }

        /// <summary>
        /// Creates one saved step per template step, copying the template's fields. Each step is
        /// placed in the period according to its Duration and marked as waiting. The returned map
        /// links each template step to its new step, and SetRelations uses that map to set parent
        /// links.
        /// </summary>
        public Dictionary<ts_DataTravelStepsTemplateStep, ts_DataTravelStep> InsertTemplateStepsWithoutCheck(ts_DataTravel travel, 
            ts_DataTravelStepsTemplate template, DatePeriod templatePeriod)
        {
            var dicTemplateStepsTravelSteps = new Dictionary<ts_DataTravelStepsTemplateStep, ts_DataTravelStep>();

            foreach (var templateStep in template.TemplateTravelSteps)
            {
                var travelStep = GetNewTravelStep(travel, templateStep.StepType);

                travelStep.Sort = templateStep.Sort;
                travelStep.StepType = templateStep.StepType;
                travelStep.PayedByTravler = templateStep.PayedByTravler;
                travelStep.Organisation = templateStep.Organisation;
                travelStep.From = templateStep.From;
                travelStep.Destination = templateStep.Destination;
                travelStep.Notes = templateStep.Notes;

                // With a period from the 1st to the 5th, a Start duration gives the 1st–1st, an
                // End duration gives the 5th–5th, and any other duration spans the 1st–5th. A
                // single-day period always gives that one day.
                var start = GetStart(templatePeriod, templateStep.Duration);
                var end = GetEnd(templatePeriod, templateStep.Duration);

                travelStep.StartDate = start;

                // For a single-day placement the EndDate keeps whatever the new step already had;
                // only multi-day placements set it.
                if (start != end)
                {
                    travelStep.EndDate = end;
                }

                travelStep.BookingStatus = TravelBookingStatus.Waiting;
                // SetRelations reads the TravelStepId of the mapped steps and saves them again, so
                // it runs only after every step in the loop has been saved.
                travelStep.Save();

                travel.TravelSteps.Add(travelStep);

                dicTemplateStepsTravelSteps.Add(templateStep, travelStep);
            }

            SetRelations(dicTemplateStepsTravelSteps);

            return dicTemplateStepsTravelSteps;
        }
               
        /// <summary>
        /// End is chosen only for an End position within a multi-day period. Start is used for
        /// every other position and for single-day periods.
        /// </summary>
        internal static Date GetStart(DatePeriod templatePeriod, DurationInPeriod posInPeriod)
        {
            if (posInPeriod == DurationInPeriod.End && templatePeriod.Start != templatePeriod.End)
            {
                return templatePeriod.End;
            }

            return templatePeriod.Start;
        }

        /// <summary>
        /// Mirrors GetStart: the period start is used only for a Start position within a multi-day
        /// period, and the period end otherwise.
        /// </summary>
        internal static Date GetEnd(DatePeriod templatePeriod, DurationInPeriod posInPeriod)
        {
            if (posInPeriod == DurationInPeriod.Start && templatePeriod.Start != templatePeriod.End)
            {
                return templatePeriod.Start;
            }

            return templatePeriod.End;
        }

        /// <summary>
        /// Only template steps that name a parent template step are touched. Each one gets the id
        /// of the step created from that parent, and is saved a second time.
        /// </summary>
        private void SetRelations(Dictionary<ts_DataTravelStepsTemplateStep, ts_DataTravelStep> dicTemplateStepsTravelSteps)
        {
            foreach (var step in dicTemplateStepsTravelSteps.Where(e => e.Key.ParentTravelStepTemplateStepId.HasValue))
            {
                step.Value.ParentStepId = GetParentStepIdFromTemplateStepParentSort(dicTemplateStepsTravelSteps, step.Key.ParentTravelStepTemplateStepId.Value);
                step.Value.Save();
            }
        }

        /// <summary>
        /// Looks up the parent by its TravelStepTemplateStepId within this template's map. If no
        /// entry matches, FirstOrDefault returns 0, and that 0 becomes the ParentStepId.
        /// </summary>
        private int GetParentStepIdFromTemplateStepParentSort(Dictionary<ts_DataTravelStepsTemplateStep, ts_DataTravelStep> dicTemplateStepsTravelSteps, int ParentTravelStepTemplateStepId)
        {
            return dicTemplateStepsTravelSteps.Where(e => e.Key.TravelStepTemplateStepId == ParentTravelStepTemplateStepId)
                .Select(e => e.Value.TravelStepId).FirstOrDefault();
        }

        public bool ShowTravelStepDetailView(ts_DataTravelStep travelStep)
        {
            var dialog = new TravelStepDetailsDialog(travelStep);
            // Returns true only when the dialog closes with OK.
            return dialog.ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// Collects the travels of the contracts whose period overlaps the given one. With several
        /// candidates, the order of preference is: first the travel whose step period overlaps,
        /// then one with no steps yet, then simply the first. No matching travels gives null.
        /// </summary>
        [CanBeNull]
        public ts_DataTravel GetBestFittingTravel([NotNull] IList<ts_DataContract> contracts, Zeitraum period)
        {
            var allTravels = contracts.Where(n => n.Period.OverlapsWith(period)).
                SelectMany(n => n.Travels).ToList();
            if (allTravels.Count == 0)
            {
                return null;
            }

            if (allTravels.Count == 1)
            {
                return allTravels.First();
            }

            var selectedTravel = allTravels.FirstOrDefault(c => c.GetTravelstepPeriod().HasValue && c.GetTravelstepPeriod().Value.OverlapsWith(period));
            if (selectedTravel != null)
            {
                return selectedTravel;
            }

            var travelWithoutTravelSteps = allTravels.FirstOrDefault(c => c.TravelSteps.Count == 0);
            if (travelWithoutTravelSteps != null)
            {
                return travelWithoutTravelSteps;
            }

            return allTravels.FirstOrDefault();
        }

        public bool CanEditTravelsteps(ts_DataContract contract)
        {
            return true;
        }

        /// <summary>
        /// Returns null without creating anything when the travel, its contract or the step type is
        /// missing, so travels without a contract cannot get steps this way. The step is saved
        /// before it is added to the travel's list.
        /// </summary>
        public ts_DataTravelStep AddNewTravelstep(ts_DataTravel travel, DatePeriod period, ts_DataTravelStepType stepType)
        {
            if (travel == null || travel.Contract == null || !CanEditTravelsteps(travel.Contract) || stepType == null)
            {
                return null;
            }

            var travelStep = GetNewTravelStep(travel, period, stepType);

            travelStep.Save();
            travel.TravelSteps.Add(travelStep);

            return travelStep;
        }

        /// <summary>
        /// Takes a new, unsaved step from the data cache and gives it defaults: sort 1, no payer,
        /// zero costs and waiting status. Callers must save it themselves.
        /// </summary>
        private ts_DataTravelStep GetNewTravelStep(ts_DataTravel travel, ts_DataTravelStepType steptype)
        {
            var step = ts_evt.DataCache.GetDataNew<ts_DataTravelStep_C, ts_DataTravelStep>();

            step.Sort = 1;
            step.StepType = steptype;
            step.PayedByTravler = null;
            step.Costs = decimal.Zero;
            step.DailyCosts = decimal.Zero;
            step.Travel = travel;
            step.BookingStatus = TravelBookingStatus.Waiting;

            return step;
        }

        private ts_DataTravelStep GetNewTravelStep(ts_DataTravel travel, DatePeriod datePeriod, ts_DataTravelStepType steptype)
        {
            var step = GetNewTravelStep(travel, steptype);

            step.StartDate = datePeriod.Start;
            step.EndDate = datePeriod.End;

            return step;
        }

        /// <summary>
        /// Start and End are set through IAppointment, so the date-time values of the Zeitraum are
        /// stored rather than the Date-based fields used by the DatePeriod overload.
        /// </summary>
        private ts_DataTravelStep GetNewTravelStep(ts_DataTravel travel, Zeitraum dateTimePeriod, ts_DataTravelStepType steptype)
        {
            var step = GetNewTravelStep(travel, steptype);

            ((IAppointment)step).Start = dateTimePeriod.Start;
            ((IAppointment)step).End = dateTimePeriod.End;

            return step;
        }
               
        /// <summary>
        /// Builds one entry per template, named after it, each passing the same step, period and
        /// flag to the callback. A separator follows only when at least one template was added. The
        /// last entry always passes a null template for a stop-over without a template.
        /// </summary>
        public ToolStripMenuItem CreateStopOverTemplateStepsMenuItem(IEnumerable<ts_DataTravelStepsTemplate> templates, ts_DataTravelStep travelStep,
            DatePeriod? selectedPeriod, bool isPeriodAppointmentPeriod, Action<ts_DataTravelStepsTemplate, ts_DataTravelStep, DatePeriod?, bool> templateItemClick)
        {
            var item = new ToolStripMenuItem(Resources.TravelService_CreateStopOverTemplateStepsMenuItem_BaseBtnCaption);
            foreach (var template in templates)
            {
                // The local copy gives each click handler its own template rather than a shared
                // loop variable.
                var addTemplate = template;
                item.DropDownItems.Add(addTemplate.Name, null, (sender, args) => { templateItemClick(addTemplate, travelStep, selectedPeriod, isPeriodAppointmentPeriod); });
            }
            if (item.DropDownItems.Count > 0)
            {
                item.DropDownItems.Add(new ToolStripSeparator());
            }
            item.DropDownItems.Add(new ToolStripMenuItem(Resources.TravelService_SetStopOverTemplateStepsMenuItems_WithoutTemplateItem__Caption, null, (sender, args) => { templateItemClick(null, travelStep, selectedPeriod, isPeriodAppointmentPeriod); }));
            return item;
        }

        public ToolStripMenuItem CreateStopOverTemplateStepsMenuItem(IEnumerable<ts_DataTravelStepsTemplate> templates, ts_DataTravelStep travelStep, Action<ts_DataTravelStepsTemplate, ts_DataTravelStep> templateItemClick)
        {
            // A travel step supplies its own period as the selected period. Plain callers get
            // false for isPeriodAppointmentPeriod.
            return CreateStopOverTemplateStepsMenuItem(templates, travelStep, travelStep == null ? (DatePeriod?) null : travelStep.Period, false,
                (template, step, period, isPeriodAppointmentPeriod) => { templateItemClick(template, step); });
        }

        /// <summary>
        /// No travel step is passed, so the callback always receives a null selected period and the
        /// flag false.
        /// </summary>
        public ToolStripMenuItem CreateStopOverTemplateStepsMenuItem(IEnumerable<ts_DataTravelStepsTemplate> templates, Action<ts_DataTravelStepsTemplate> templateItemClick)
        {
            return CreateStopOverTemplateStepsMenuItem(templates, null, delegate (ts_DataTravelStepsTemplate template, ts_DataTravelStep step) { templateItemClick(template); });
        }
                
        /// <summary>
        /// Returns silently when no template is chosen, because GetTemplate has already shown any
        /// message. Otherwise the document is merged into a temporary file named for the current
        /// compatibility mode. It is then attached, under the default document name plus extension,
        /// to a mail addressed to the model's person only.
        /// </summary>
        public void SendMailWithTravelPlanningDocument(TravelPlanningDocumentPrintModel printModel)
        {
            var template = GetTemplate(tsReportType.TravelPlanningDocument);
            if (template == null)
            {
                return;
            }

            // Fileextension is needed. E.g. the Document wont be loaded with Servermessages (e.g. in case of errors)
            var fileExtension = m_documentOutputService.GetCurrentCompatibilityMode()
                .GetDefaultDocumentExtension(printModel.FileFormat);
            var targetPath = ts_FileTools.GetTemplateFileName(fileExtension, "jalbeno", 
                Resources.TravelService_DefaultDocumentName);

            CreateTravelPlanningDocument(printModel, template, targetPath);

            var attachment = new AttachmentInfo
            {
                DisplayName = Resources.TravelService_DefaultDocumentName + fileExtension, FullFileName = targetPath
            };

            m_mailerService.SendMailTo(new List<ts_DataPerson>(1) { printModel.Person },
                subject: Resources.TravelService_SendMailWithTravelPlanningDocument_Subject,
                attachments: new[] { attachment });
        }

        public void PrintTravelPlanningDocument(TravelPlanningDocumentPrintModel printModel)
        {
            var template = GetTemplate(tsReportType.TravelPlanningDocument);
            if (template == null)
            {
                return;
            }

            // SaveDocument decides the target file name and then calls this handler, which merges
            // the document into that name.
            var fileHandler = new FileOperationHandler(name => CreateTravelPlanningDocument(printModel, template, name));

            m_documentOutputService.SaveDocument(printModel.FileFormat, Resources.TravelService_DefaultDocumentName,
                fileHandler, false, null, true);
        }

        public void PrintTravelStepDocument(TravelStepDocumentPrintModel printModel)
        {
            var template = GetTemplate(tsReportType.TravelStepDocumentTemplate);
            if (template == null)
            {
                return;
            }

            var fileHandler = new FileOperationHandler(name => CreateTravelStepDocument(printModel, template, name));

            m_documentOutputService.SaveDocument(printModel.FileFormat, Resources.TravelService_DefaultDocumentName,
                fileHandler, false, null, true);
        }

        /// <summary>
        /// Returns null whenever the selector yields no template. A message is shown only when the
        /// user did not cancel and the result carries one.
        /// </summary>
        [CanBeNull]
        private ts_DataTemplate GetTemplate(tsReportType type)
        {
            var tmpSelectResult = SelectTemplateDialog.ShowTemplateSelector(type, ts_FileTools.FileFormat.Word);
            if (tmpSelectResult.Template == null)
            {
                if (!tmpSelectResult.CanceledByUser)
                {
                    if (tmpSelectResult.Message.HasValue)
                    {
                        m_messageService.ShowInformation(tmpSelectResult.Message.Value.Description);
                    }
                }

                return null;
            }

            return tmpSelectResult.Template;
        }

        /// <summary>
        /// The document-level converter supplies single fields. The region named
        /// "selectedTravelSteps" repeats once per selected step through its own converter, and
        /// region names are matched case-insensitively. The merged result is written to targetPath.
        /// </summary>
        private void CreateTravelPlanningDocument(TravelPlanningDocumentPrintModel printModel,
            ts_DataTemplate template, string targetPath)
        {
            var commonFieldConverter = new CommonDocumentData();

            IConverter mailMergeFieldConverter = new TravelPlanningDocumentConverter(new TravelPlanningDocumentData
            {
                CommonDocumentData = commonFieldConverter,
                Person = printModel.Person,
                Contract = printModel.Contract,
                SelectedTravelSteps = printModel.SelectedTravelSteps
            });

            IDictionary<string, IConverter> mergeRegions = new Dictionary<string, IConverter>(StringComparer.OrdinalIgnoreCase)
                    {
                        { "selectedTravelSteps", new TravelStepConverter(printModel.SelectedTravelSteps) }
                    };

            var templateStream = m_documentOutputService.GetTemplateStream(template, true);
            templateStream.DoMailMerge("traveldocument", mailMergeFieldConverter, targetPath, mergeRegions);
        }

        /// <summary>
        /// Same flow as the planning document, but with one selected step and no repeating regions.
        /// </summary>
        private void CreateTravelStepDocument(TravelStepDocumentPrintModel printModel,
            ts_DataTemplate template, string targetPath)
        {
            var commonFieldConverter = new CommonDocumentData();

            IConverter mailMergeFieldConverter = new TravelStepDocumentConverter(new TravelStepDocumentData
            {
                CommonDocumentData = commonFieldConverter,
                SelectedTravelStep = printModel.SelectedTravelStep
            });

            var templateStream = m_documentOutputService.GetTemplateStream(template, true);
            templateStream.DoMailMerge("travelStepDocument", mailMergeFieldConverter, targetPath);
        }

        /// <summary>
        /// Without a contract or contract detail, every cached template is offered. When the
        /// journey is not organised by us, templates with journey steps are removed. When
        /// accommodation is not organised by us, templates with overnight stays are removed.
        /// </summary>
        public IEnumerable<ts_DataTravelStepsTemplate> GetPossibleTravelStepsTemplates([CanBeNull] ts_DataContract contract)
        {
            var templates = ts_evt.BasicCache.GetData_C<ts_DataTravelStepsTemplate_C>(ts_BasicData.TravelStepTemplate).ToList();
            if (contract?.ContractDetail == null)
            {
                return templates;
            }

            if (contract.ContractDetail.JourneyIsOrganizedByUs == false)
            {
                templates.RemoveAll(tt => tt.HasAnyJourneyTravelSteps);
            }

            if (contract.ContractDetail.AccommodationIsOrganizedByUs == false)
            {
                templates.RemoveAll(tt => tt.HasAnyOvernightStayTravelSteps);
            }

            return templates;
        }

        /// <summary>
        /// The travel is created for the person's owner group, and its description is set only if
        /// creation returned a travel.
        /// </summary>
        public ts_DataTravel GetNewTravel([NotNull] ts_DataPerson person, string name)
        {
            var travel = GetNewTravel(person, person.BesitzerGruppe);
            if (travel != null)
            {
                travel.Description = name;
            }

            return travel;
        }

        /// <summary>
        /// Considers only the user's groups in the Travel permission area, and each candidate must
        /// have a write right. The contract's group comes first, then the user's primary group,
        /// then any writable group. If none qualifies, the result is null.
        /// </summary>
        [CanBeNull]
        private ts_DataOwnerGroup GetBestFittingGroup(ts_DataOwnerGroup groupOfContract)
        {
            var myPermission = ts_evt.Security.User.UserGroups.Where(ug => ug.PermissionArea == ts_DataPermission.ts_PermissionArea.Travel).ToList();

            var selectedPerm = myPermission.FirstOrDefault(n => n.OwnerGroup == groupOfContract && n.HasWriteRight);
            if (selectedPerm == null && ts_evt.Security.User.PrimaerGruppe != null)
            {
                selectedPerm = myPermission.FirstOrDefault(n => n.OwnerGroup == ts_evt.Security.User.PrimaerGruppe && n.HasWriteRight);
            }
            if (selectedPerm == null)
            {
                selectedPerm = myPermission.FirstOrDefault(n => n.HasWriteRight);
            }

            return selectedPerm?.OwnerGroup;
        }

        [NotNull]
        public IList<ts_DataContract> GetBestFittingTravelContracts([NotNull] IList<ts_DataContract> contracts, Zeitraum period)
        {
            return contracts.Where(c => c.CanHaveTravels).ToList();
        }

        /// <summary>
        /// A single contract is used without asking. Otherwise the user picks one; with no
        /// contracts, SelectTravelContract shows an error and returns null.
        /// </summary>
        public ts_DataTravel GetNewTravel(IList<ts_DataContract> contracts, string name)
        {
            if (contracts.Count == 1)
            {
                return GetNewTravel(contracts.First(), name);
            }

            var contract = SelectTravelContract(contracts, Resources.TravelService_GetNewTravel_MainInstruction);
            if (contract == null)
            {
                return null;
            }

            return GetNewTravel(contract, name);
        }

        [CanBeNull]
        public ts_DataContract SelectTravelContract(IList<ts_DataContract> contracts, string mainInstruction)
        {
            if (contracts.Count == 0)
            {
                m_messageService.ShowError(Resources.TravelService_SelectTravelContract_ErrorMessage);
                return null;
            }

            // Buttons are separated by "|", so any "|" inside the extra contract information
            // becomes a line break instead of an extra button. Button index therefore equals the
            // contract index.
            var taskDialogCommandString = contracts.Select(c => string.Format(Resources.TravelService_SelectTravelContract_TravelCommandString,
                c.Period.PrettyPrint(), c.ContractType.Name, c.ExternalContractNo, c.GetAdditionalContractInformation().Replace("|", "\r\n"))).JoinToString("|");

            var dialog = new frmTaskDialog
            {
                MainInstruction = mainInstruction,
                CommandButtons = taskDialogCommandString,
                Buttons = eTaskDialogButtons.OK | eTaskDialogButtons.Cancel,
                Title = Resources.TravelService_SelectTravelContract_Title
            };
            dialog.BuildForm();
            dialog.ShowDialog();

            // Only Cancel returns null; any other result takes the clicked index as the contract
            // position.
            if (dialog.DialogResult == DialogResult.Cancel)
            {
                return null;
            }

            return contracts[dialog.CommandButtonClickedIndex];
        }

        public ts_DataTravel SelectTravelByDialog(ts_DataContract contract, string mainInstruction)
        {
            if (contract == null)
            {
                return null;
            }

            // The first button always creates a new travel, and each existing travel follows in
            // list order.
            var newDialogStr = Resources.TravelService_SelectTravelByDialog_NewTravelCommandString;
            newDialogStr = newDialogStr.Add(contract.Travels.Select(c => c.ToString()).JoinToString("|"), "|");

            var dialog = new frmTaskDialog
            {
                MainInstruction = mainInstruction,
                CommandButtons = newDialogStr,
                Buttons = eTaskDialogButtons.OK | eTaskDialogButtons.Cancel,
                Title = Resources.TravelService_SelectTravelByDialog_Title
            };

            dialog.BuildForm();
            dialog.ShowDialog();

            if (dialog.DialogResult == DialogResult.Cancel)
            {
                return null;
            }

            if (dialog.CommandButtonClickedIndex == 0)
            {
                return GetNewTravel(contract, Resources.TravelService_SelectTravelByDialog);
            }

            // Button indices are shifted by one for the new-travel entry, so clicking the third
            // button (index 2) returns Travels[1].
            return contract.Travels[dialog.CommandButtonClickedIndex - 1];
        }

        /// <summary>
        /// GetNewTravel by Template for a group of contracts (<see cref="GetBestFittingTravelContracts"/>)
        /// </summary>
        /// <param name="contracts"></param>
        /// <param name="period"></param>
        /// <param name="template"></param>
        /// <returns></returns>
        public ts_DataTravel GetNewTravelByTemplate(DatePeriod period, IList<ts_DataContract> contracts,
            ts_DataTravelStepsTemplate template)
        {
            // The template name is the default travel name, which the user may edit. The base
            // period limits the dialog, and the given period is preselected.
            var name = template.Name;
            var templatePeriod = ShowAddTemplateStepsDialog(ts_DateTime.BaseDatePeriod, period.ToDate_DateTimePeriod(), ref name);
            if (!templatePeriod.HasValue)
            {
                return null;
            }

            var travel = GetNewTravel(contracts, name);
            // The travel is saved before any steps are inserted.
            travel?.Save();

            if (travel == null)
            {
                m_messageService.ShowError(Resources.TravelService_GetNewTravelByTemplate_ErrorMessage);
                return null;
            }

            // The check's result is not used, so the saved travel is returned even when the user
            // declines inserting the template steps.
            InsertTemplateStepsWithCheck(travel, template, templatePeriod.Value);
            return travel;
        }
    }
}
