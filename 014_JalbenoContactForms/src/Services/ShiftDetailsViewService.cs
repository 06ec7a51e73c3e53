/*
 * Opens the shift detail and add-absence dialogs, turns what the user picks into person status
 * records or duty roster absences, and finds employees coming back from sick leave. The public
 * OpenShiftAddAbsentDialog overloads all lead to the overload that takes contracts, persons and a
 * Zeitraum. That overload picks one of three routes: a person status dialog, the artistic route
 * (AddAndSendArtistic then AddArtistic), or the duty roster route (AddDutyRosterAbsence with
 * GetPreviousDays and SetDayToSick). The two saving routes may then print or mail a shift note
 * through ShowNote or ShowNoteAndMail. The sick return route runs CheckAndShowSickReturnDialog,
 * LoadDepartmentsWithWritePermission, LoadSickReturns (LoadContracts plus LoadSickReturnEntries)
 * and then ShowSickReturnDialog. A DienstplanManager must have LoadData called before its entries
 * are read, so every route loads one first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Contact.Forms.Forms;
using Jalbeno.Contact.Forms.Properties;
using Jalbeno.Core;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.Forms;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Reports;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso;
using Jalbeno.Perso.EinsatzPlan;
using Jalbeno.Perso.EinsatzPlan.Tools;
using Jalbeno.Perso.Forms;
using Jalbeno.Perso.Forms.EinsatzPlan;

namespace Jalbeno.Contact.Forms.Services
{
    /// <summary>
    /// Keeps no state between calls; its only fields are the three services set once in the
    /// constructor, and other services are resolved through Dependency.Resolve where they are
    /// needed.
    /// </summary>
    internal class ShiftDetailsViewService : IShiftDetailsViewService
    {
        /// <summary>
        /// Shows the warnings for locked periods, missing contracts, failed overlap checks and
        /// dates outside the contract.
        /// </summary>
        private readonly IMessageService m_messageService;
        private readonly ISettingsService m_settingsService;
        /// <summary>
        /// Goes to the add-absence form and is used to count chargeable days or minutes and to map
        /// an account formula to a report type.
        /// </summary>
        private readonly IShiftService m_shiftService;

        /// <summary>
        /// Stores the services without null checks, so a null service only fails when a method
        /// first uses it.
        /// </summary>
        public ShiftDetailsViewService(IMessageService messageservice, ISettingsService settingsService, IShiftService shiftService)
        {
            m_messageService = messageservice;
            m_settingsService = settingsService;
            m_shiftService = shiftService;
        }

        #region IShiftDetailsViewService Members

        /// <summary>
        /// If no manager is passed in, one is built for the shift's department and loaded with the
        /// work plan roster type for just that one day; the method returns true only when the
        /// dialog closes with OK.
        /// </summary>
        public bool OpenShiftDetailsView(DutyDay shift, [CanBeNull] IDutyRosterManager dutyRosterManager = null)
        {
            if (dutyRosterManager == null)
            {
                dutyRosterManager = DienstplanManager.GetManager(shift.ContractDepartment.WorkArea.Department);
                dutyRosterManager.LoadData(new Zeitraum(shift.Date, shift.Date), ts_DataRosterType_C.GetArbeitsplan(), shift.Date);
            }

            frmSchichtDetails frm = new frmSchichtDetails(dutyRosterManager, shift);
            return frm.ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// Returns false without any dialog when the contract has no department on that date. The
        /// period check comes after the load, so a date outside the contract still loads a manager
        /// when none was passed in.
        /// </summary>
        public bool OpenShiftDetailsView(DateTime date, ts_DataContract contract, [CanBeNull] IDutyRosterManager dutyRosterManager = null)
        {
            if (dutyRosterManager == null)
            {
                ts_DataContractDepartment cd = contract.GetContractDepartment(Date.FromDateTime(date));
                if (cd == null)
                {
                    return false;
                }

                dutyRosterManager = DienstplanManager.GetManager(cd.WorkArea.Department);
                dutyRosterManager.LoadData(new Zeitraum(date, date), ts_DataRosterType_C.GetArbeitsplan(), date);
            }

            // A date one day past the contract's end lands here: the warning shows the short date
            // and the contract period, formatted by PrettyPrint with the resource string given to
            // it.
            if (!contract.Period.ContainsDate(date))
            {
                m_messageService.ShowWarning(string.Format(Jalbeno.Perso.Forms.Properties.Resources.ShiftDetailsViewService_OpenShiftDetailsView_ErrorMessage_NotInPeriod,
                                                           date.ToShortDateString(), contract.Period.PrettyPrint(Jalbeno.Perso.Forms.Properties.Resources.ShiftDetailsViewService_OpenShiftDetailsView_ErrorMessage_Unknown)));
                return false;
            }

            // The cast means a passed-in manager must be a DienstplanManager; any other
            // IDutyRosterManager implementation throws InvalidCastException here.
            DutyDay entry = ((DienstplanManager)dutyRosterManager).GetDienstplanEintrag(contract, date);

            frmSchichtDetails frm = new frmSchichtDetails(dutyRosterManager, entry);
            return frm.ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// Keeps only the contracts whose date period holds the whole requested span. If none does,
        /// the call goes on with an empty contract list and just this person, which makes the main
        /// overload take the dialog route because exactly one person is given.
        /// </summary>
        public IList<DutyDay> OpenShiftAddAbsentDialog(ts_DataPerson person, Zeitraum periodDays)
        {
            List<ts_DataContract> contracts = person.Contracts.Where(n => n.DatePeriod.ContainsPeriod(periodDays)).ToList();

            if (contracts.Count == 0)
            {
                return OpenShiftAddAbsentDialog(new List<ts_DataContract>(), new[] {person}, periodDays);
            }

            return OpenShiftAddAbsentDialog(contracts, periodDays);
        }

        public IList<DutyDay> OpenShiftAddAbsentDialog(ts_DataContract contract, DatePeriod periodDays)
        {
            return OpenShiftAddAbsentDialog(contract, periodDays, null);
        }

        /// <summary>
        /// Returns null when the contract has no department for the period or that department's
        /// data-entry permission is not Modifizieren. The inclusive DatePeriod becomes a Zeitraum
        /// whose end is one day later, so days 1 to 3 become a range from day 1 to day 4.
        /// </summary>
        [CanBeNull]
        public IList<DutyDay> OpenShiftAddAbsentDialog(ts_DataContract contract, DatePeriod selectedPeriod, [CanBeNull] string specialReportText)
        {
            ts_DataContractDepartment cgc = contract.GetContractDepartment(selectedPeriod);
            if (cgc == null)
            {
                return null;
            }

            if (cgc.WorkArea.Department.PermissionDataEntry != SQLRight.Modifizieren)
            {
                return null;
            }

            IList<DutyDay> returnEntries = OpenShiftAddAbsentDialog(new[] {contract}, accountsOnly: null, selectedPeriod: new Zeitraum(selectedPeriod.Start.ToDateTime(), selectedPeriod.End.ToDateTime().AddDays(1)), specialReportText: specialReportText, selectType: null);
            return returnEntries;
        }

        /// <summary>
        /// Passes null persons, so only the contracts decide the route in the main overload.
        /// </summary>
        public IList<DutyDay> OpenShiftAddAbsentDialog(IList<ts_DataContract> contracts, Zeitraum selectedPeriod, IList<ts_DataTimeAccount> accountsOnly = null, string specialReportText = null, ts_DataAZTypen selectType = null)
        {
            return OpenShiftAddAbsentDialog(contracts, null, selectedPeriod, accountsOnly, specialReportText, selectType);
        }

        /// <summary>
        /// Moves the inclusive end one day later, the same way as the single-contract overload.
        /// </summary>
        public IList<DutyDay> OpenShiftAddAbsentDialog(IList<ts_DataContract> contracts, DatePeriod selectedPeriod, IList<ts_DataTimeAccount> accountsOnly = null, string specialReportText = null, ts_DataAZTypen selectType = null)
        {
            return OpenShiftAddAbsentDialog(contracts, null, new Zeitraum(selectedPeriod.Start.ToDateTime(), selectedPeriod.End.ToDateTime().AddDays(1)), accountsOnly, specialReportText, selectType);
        }

        /// <summary>
        /// Chooses the route. Example: one artistic contract with the global setting
        /// Artistic/ShowAddAbsentLetterDialog missing (read as false) leads to the person status
        /// dialog. A non-artistic contract, or the setting set to true, leads to the add-absence
        /// form.
        /// </summary>
        public IList<DutyDay> OpenShiftAddAbsentDialog(IList<ts_DataContract> contracts, [CanBeNull] IList<ts_DataPerson> persons, Zeitraum selectedPeriod,
                                                       IList<ts_DataTimeAccount> accountsOnly = null, string specialReportText = null, ts_DataAZTypen selectType = null)
        {
            bool showDialog = (contracts.Count > 0 && contracts.Any(n => n.OwnerGroup.IsArtistic)) || (persons != null && persons.Count == 1);
            
            if (showDialog && !m_settingsService.GetGlobalSetting(new SettingsInfo("Artistic", "ShowAddAbsentLetterDialog"), false))
            {
                IPersStatusViewService service = Dependency.Resolve<IPersStatusViewService>();

                // Takes the person from the first contract and falls back to the first given
                // person only when the contract list is empty.
                ts_DataPerson person = contracts.Count >= 1 ? contracts[0].Person : persons[0];                

                // The new status covers the whole selected Zeitraum; a given selectType replaces
                // the default status type.
                ts_DataPersStatus ps = ts_DataPersStatus_C.GetNew(selectedPeriod, person);
                if (selectType != null)
                {
                    // Überschreibe Grund
                    ps.StatusTyp = selectType;
                }

                // If confirmed, builds one DutyDay per day of the period, each holding a single
                // PersStatusWorkShift around the same status record. If cancelled, returns an
                // empty list, while a cancelled form on the other route returns null.
                if (service.OpenPersStatusDetailsDialog(ps))
                {
                    return selectedPeriod.Days.Select(n => new DutyDay(Date.FromDateTime(n), ps.Contract, new List<AbsentWorkShift>
                                                                                                      {
                                                                                                          new PersStatusWorkShift(ps, Date.FromDateTime(n))
                                                                                                      })).ToList();
                }

                return new List<DutyDay>(0);
            }

            frmAddAbsendDialog frm = new frmAddAbsendDialog(m_shiftService, selectedPeriod, contracts, persons, accountsOnly, selectType, specialReportText);

            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The form closed with OK but had neither a contract nor a person, so the warning
                // is shown and null is returned.
                if (frm.Contract == null && frm.Person == null)
                {
                    m_messageService.ShowWarning(Jalbeno.Perso.Forms.Properties.Resources.ShiftDetailsViewService_NoContractMessage);
                }
                else
                {
                    // No contract or an artistic contract goes to the person status route.
                    // Otherwise the duty roster route gets the dialog's original Zeitraum, used to
                    // find the department, together with the form's own DatePeriod for the
                    // absence.
                    if (frm.Contract == null || frm.Contract.OwnerGroup.IsArtistic)
                    {
                        return AddAndSendArtistic(frm);
                    }

                    return AddDutyRosterAbsence(selectedPeriod, frm.DatePeriod, frm.Contract, frm.ShiftType1, frm.OverwritePresenceShifts, frm.OverwriteAbsenceShifts, frm.Status, frm.ApplicationText, frm.ShiftNote, frm.Function);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null for a null or empty list. Only the first day is checked: if its first
        /// absence shift is a PersStatusWorkShift, the shared status record is the whole result,
        /// which fits the lists built here where every day wraps one record. Otherwise the result
        /// is every WorkShift of every day.
        /// </summary>
        public IList<IAppointment> GetAppointmentsFromDutyDays(IList<DutyDay> dpe)
        {
            if (dpe == null || dpe.Count == 0)
            {
                return null;
            }

            IList<IShift> shifts = dpe[0].GetAbsenceShifts();            
            if (shifts.Count > 0)
            {
                var sic = shifts[0] as PersStatusWorkShift;
                if (sic != null)
                {
                    return new[] {sic.PersStatus};
                }
            }
            
            return dpe.SelectMany(n => n.GetWorkShifts()).OfType<WorkShift>().Cast<IAppointment>().ToList();
        }

        #endregion

        /// <summary>
        /// Builds the status record without saving it and checks it for overlaps. If the user
        /// cancels the overlap dialog, or it reports no success, null is returned and nothing is
        /// saved; the record is only saved once it passes.
        /// </summary>
        private IList<DutyDay> AddAndSendArtistic(frmAddAbsendDialog frm)
        {
            ts_DataPersStatus newItem = AddArtistic(frm.DateTimePeriod, frm.Person, frm.Contract, frm.ShiftType1, frm.OverwriteAbsenceShifts, frm.Status, frm.ApplicationText, frm.ShiftNote, frm.Function, frm.DateOfRequest);
            
            IPersStateService persStateService = Dependency.Resolve<IPersStateService>();
            IPersStatusViewService viewService = Dependency.Resolve<IPersStatusViewService>();

            IList<ICheckObjects> overlaps = persStateService.GetAppointmentOverlappingsCheckObjects(new[] {newItem});

            if (overlaps.Count > 0)
            {
                OperationResult overlapResult = viewService.ShowPersStatusOperlaps(overlaps);

                if (overlapResult.CanceledByUser)
                {
                    return null;
                }

                if (!overlapResult.Success)
                {
                    m_messageService.ShowWarning(overlapResult.Message);
                    return null;
                }
            }

            newItem.Save();
                                    
            if (frm.ShiftNote != null)
            {
                // Books the record's days on the note. Example: a note total of 20 and a record of
                // 3 days leave a total of 17.
                frm.ShiftNote.CalculatableDays = newItem.Days;
                frm.ShiftNote.TotalSumItem.Sum -= newItem.Days;

                // SendAndCreate prints and mails the note and CreateOnly only prints it; any other
                // function value updates the note's numbers without output.
                if (frm.Function == SendCreateFunction.SendAndCreate)
                {
                    ShowNoteAndMail(frm.ShiftType1.TimeAccount.Formula, frm.ShiftNote);
                }
                else if (frm.Function == SendCreateFunction.CreateOnly)
                {
                    ShowNote(frm.ShiftType1.TimeAccount.Formula, frm.ShiftNote);
                }
            }

            // Builds one DutyDay per day of the saved record's own DatePeriod, with the form's
            // contract, which may be null here.
            return newItem.DatePeriod.Days.Select(n => new DutyDay(n, frm.Contract, new List<AbsentWorkShift> {new PersStatusWorkShift(newItem, n)})).ToList();            
        }

        /// <summary>
        /// Creates the record through IPersStateService and fills in the contract, request date,
        /// status and summary; the caller saves it.
        /// </summary>
        private ts_DataPersStatus AddArtistic(Zeitraum absencePeriod, ts_DataPerson person, [CanBeNull] ts_DataContract contract, ts_DataAZTypen shiftType, bool overwritePresenceShifts,
                                              eStatusStatus status, string appText, ShiftNote shiftNote, SendCreateFunction function, DateTime? dateOfRequest)
        {            
            ts_DataPersStatus newItem = Dependency.Resolve<IPersStateService>().AddPersonStatus(person, absencePeriod, shiftType);
            newItem.Contract = contract;
            newItem.DateOfRequest = dateOfRequest;
            newItem.StatusStatus = status;
            newItem.Summary = appText;
            
            return newItem;
        }

        private IList<DutyDay> AddDutyRosterAbsence(Zeitraum selectedPeriod, DatePeriod absencePeriod, ts_DataContract contract, ts_DataAZTypen shiftType, bool overwritePresenceShifts,
                                                    bool overideAbsenceShifts, eStatusStatus status1, string appText, ShiftNote shiftNote, SendCreateFunction function)
        {
            // Turns the dialog status into the roster planning status that every changed shift
            // receives.
            ts_DataDutyRoster.PlanningStatus dutyStatus = ts_DataAZTypen.ConvertStatus(status1);
            // Looks up the department through the dialog's selected period, not the absence
            // period; a missing contract department gives null and nothing is loaded.
            ts_DataDepartment department = contract.GetContractDepartment(selectedPeriod)?.WorkArea.Department;
            if (department == null)
            {
                return null;
            }

            DienstplanManager dutyRosterManager = DienstplanManager.GetManager(department);

            // The load range runs from the Monday found for the absence start to the Sunday found
            // for its end, so the manager holds whole weeks around the absence. The end date is
            // passed as the reference date.
            Date dateMin = absencePeriod.Start.GetLastWeekday(DayOfWeek.Monday);
            Date dateMax = absencePeriod.End.GetNextWeekday(DayOfWeek.Sunday);

            dutyRosterManager.LoadData(new Zeitraum(dateMin.ToDateTime(), dateMax.ToDateTime()), ts_DataRosterType_C.GetArbeitsplan(), absencePeriod.End.ToDateTime());
            // Both ends of the absence must be writable; otherwise a warning is shown and
            // null is returned without touching any day.
            if (dutyRosterManager.GetPermission(absencePeriod.Start, contract) < SQLRight.Write || dutyRosterManager.GetPermission(absencePeriod.End, contract) < SQLRight.Write)
            {
                m_messageService.ShowWarning(string.Format(Jalbeno.Perso.Forms.Properties.Resources.ShiftDetailsViewService_PeriodIsLocked, absencePeriod));
            }
            else
            {
                List<DutyDay> newEntries = new List<DutyDay>(absencePeriod.TotalDays);
                double daysBeforePeriod = 0d;
                // Works day by day; a day is changed only if SetDayToSick accepts it.
                foreach (Date date in absencePeriod.Days)
                {
                    // Reads the day's chargeable amount for the target account before SetDayToSick
                    // changes the entry, so the sum reflects the bookings before the absence.
                    daysBeforePeriod += GetPreviousDays(contract, shiftType, dutyRosterManager, date.ToDateTime());

                    // Days without an entry, or with shifts the flags protect, come back null;
                    // they are not in the list and are not saved.
                    DutyDay entry = SetDayToSick(contract, shiftType, dutyRosterManager, date.ToDateTime(), overwritePresenceShifts, overideAbsenceShifts, dutyStatus, appText);
                    if (entry != null)
                    {
                        newEntries.Add(entry);
                    }
                }

                dutyRosterManager.Save(newEntries, false);

                // The note is only updated when no saved entry is still dirty, which is taken to
                // mean that every save went through. Example: three saved days of 1.0 each take
                // 3.0 off the note total.
                if (newEntries.All(n => !n.IsDirty))
                {
                    double days = 0d;
                    foreach (DutyDay pe in newEntries)
                    {
                        // Counts after saving, so the sum reflects the new absence shifts.
                        days += m_shiftService.GetCalculatableDaysOrMinutes(pe, shiftType.TimeAccount, false);
                    }

                    if (shiftNote != null)
                    {
                        shiftNote.CalculatableDays = days;
                        shiftNote.TotalSumItem.Sum -= days;

                        if (function == SendCreateFunction.SendAndCreate)
                        {
                            ShowNoteAndMail(shiftType.TimeAccount.Formula, shiftNote);
                        }
                        else if (function == SendCreateFunction.CreateOnly)
                        {
                            ShowNote(shiftType.TimeAccount.Formula, shiftNote);
                        }
                    }
                }

                return newEntries;
            }

            return null;
        }

        /// <summary>
        /// Returns zero for a day with no roster entry; otherwise returns the shift service's count
        /// of days or minutes for the account.
        /// </summary>
        private double GetPreviousDays(ts_DataContract contract, ts_DataAZTypen shiftType, DienstplanManager dm, DateTime day)
        {
            DutyDay entry = dm.GetDienstplanEintrag(contract, day);
            if (entry == null)
            {
                return 0d;
            }

            return m_shiftService.GetCalculatableDaysOrMinutes(entry, shiftType.TimeAccount, false);
        }

        /// <summary>
        /// Returns null, changing nothing, when there is no entry, when the day has working time
        /// and presence may not be overwritten, or when any shift is an absence and absences may
        /// not be overwritten.
        /// </summary>
        [CanBeNull]
        private static DutyDay SetDayToSick(ts_DataContract contract, ts_DataAZTypen shiftType, DienstplanManager dm, DateTime day, bool overwritePresenceShifts, bool overwriteAbsenceShifts,
                                            ts_DataDutyRoster.PlanningStatus status, string applicationText)
        {
            DutyDay entry = dm.GetDienstplanEintrag(contract, day);

            if (entry == null)
            {
                return null;
            }

            if (!overwritePresenceShifts)
            {
                if (entry.HasArbeitszeit())
                {                  
                    return null;
                }
            }

            if (!overwriteAbsenceShifts)
            {
                if (entry.WorkShifts.Any(n => n.IsAbsenceType))
                {
                    return null;
                }
            }

            // Vacation accounts, and sick types that keep working time on a non-empty roster in
            // sick-closed status, only relabel each non-empty shift and keep its times. Every
            // other case clears all shifts and puts the type on T1.
            if (shiftType.TimeAccount.Formula == ts_DataTimeAccount.eFormula.Urlaub || (shiftType.IsSickKeepWorkingTimePeriod(contract) && entry.DutyRoster != null && entry.DutyRoster.IsInSickClosedStatus() && !entry.IsEmpty))
            {
                foreach (IWorkShift ws in entry.WorkShifts.Where(n => n != null && !n.IsEmpty))
                {
                    ws.ShiftType = shiftType;
                    ws.PlanningStatus = status;
                }
            }
            else
            {
                entry.WorkShifts.ForEach(n => n.ClearShift(true, true));
                IWorkShift ws = entry.GetWorkShift(ts_Schicht.T1);
                ws.ShiftType = shiftType;
                ws.PlanningStatus = status;
            }

            // Replaces the day's note with the application text, even when that text is null or
            // empty.
            entry.Note = applicationText;

            return entry;
        }

        /// <summary>
        /// Opens a non-modal, top-most window, so the caller carries on at once; the entries may be
        /// null or empty when the dialog was forced open.
        /// </summary>
        private static void ShowSickReturnDialog([CanBeNull] IEnumerable<DutyDay> entries, IList<ts_DataDepartment> departments, bool onlyReturns, DateTime date)
        {
            HealthNoteDialogControl content = Dependency.Resolve<HealthNoteDialogControl>();
            content.Departments = departments;
            content.OnlyReturns = onlyReturns;
            content.Date = date;
            content.Entries = entries;

            frmTaskDialogLayout frmDialog = new frmTaskDialogLayout(content) {TopMost = true, Width = 180, Height = 400, FormBorderStyle = FormBorderStyle.SizableToolWindow};
            frmDialog.Show();
        }

        /// <summary>
        /// forceOpen skips each of the three early exits: the user setting is missing or off, there
        /// are no writable departments, or no returns were found. With the setting off and
        /// forceOpen false, the method returns at once.
        /// </summary>
        public void CheckAndShowSickReturnDialog(DateTime date, bool forceOpen)
        {
            PersoApplicationSettings setting = m_settingsService.GetUserSetting<PersoApplicationSettings>();
            if (setting == null || !setting.DisplaySickReturns)
            {
                if (!forceOpen)
                {
                    return;
                }
            }

            IList<ts_DataDepartment> departments = LoadDepartmentsWithWritePermission();

            if (departments.Count == 0 && !forceOpen)
            {
                return;
            }

            IEnumerable<DutyDay> entries = LoadSickReturns(date, departments, true);
            // Turns the lazy sequence into a list once, because checking its count and handing it
            // to the dialog would otherwise run the roster queries twice.
            var list = entries?.ToList();

            if (list == null || (list.Count == 0))
            {
                if (!forceOpen)
                {
                    return;
                }
            }

            ShowSickReturnDialog(list, departments, true, date);
        }

        /// <summary>
        /// Returns null when no contract is active on the date in the departments. Otherwise
        /// returns a lazy sequence whose queries run only when it is enumerated.
        /// </summary>
        [CanBeNull]
        public IEnumerable<DutyDay> LoadSickReturns(DateTime date, IList<ts_DataDepartment> departments, bool onlyReturns)
        {
            IList<ts_DataContract> contracts = LoadContracts(date, departments);

            if (contracts.Count == 0)
            {
                return null;
            }

            return LoadSickReturnEntries(contracts, date, onlyReturns);
        }

        private IEnumerable<DutyDay> LoadSickReturnEntries(IList<ts_DataContract> contracts, DateTime date, bool onlyReturns)
        {
            // Lazily filters the cached master-data accounts down to those whose formula is
            // ToBeSickNote.
            IEnumerable<ts_DataTimeAccount> accountsFirstDay = ts_evt.DataCache.GetMasterDataList<ts_DataTimeAccount_C, ts_DataTimeAccount>().Where(n => n.Formula == ts_DataTimeAccount.eFormula.ToBeSickNote);
            
            // onlyReturns gibt nur die an, die sich aber in der Krankmeldung im abgelaufenener Woche waren, aber schon wieder gesund sind.
            if (!onlyReturns)
            {
                // Without onlyReturns, the result is every work plan day on the date booked to one
                // of those accounts.
                TsDBA conn = ts_evt.aktConnection;
                DienstplanFilter filter = new DienstplanFilter(date)
                                         {
                                             Contracts = contracts,
                                             DutyRosterType = ts_DataRosterType_C.GetArbeitsplan(),
                                             TimeAccounts = accountsFirstDay
                                         };

                foreach (DutyDay dutyDay in new ts_DataDutyRoster_C(conn, filter).GetDutyDays())
                {
                    yield return dutyDay;
                }
            }
            else
            {
                // The window reaches seven days back. The first query only finds the contracts
                // with a sick-note booking from date minus 7 to date minus 1.
                int tag = -7;

                DienstplanFilter filter = new DienstplanFilter(new Zeitraum(date.AddDays(tag), date.AddDays(-1)))
                                         {
                                             Contracts = contracts,
                                             DutyRosterType = ts_DataRosterType_C.GetArbeitsplan(),
                                             TimeAccounts = accountsFirstDay,
                                         };

                IEnumerable<ts_DataContract> localContracts = new ts_DataDutyRoster_C(ts_evt.aktConnection, filter).Select(n => n.Contract).Distinct();

                // The second query loads all work plan rosters of those contracts from date minus
                // 7 through the date, grouped by contract.
                filter = new DienstplanFilter(new Zeitraum(date.AddDays(tag), date)) {Contracts = localContracts, DutyRosterType = ts_DataRosterType_C.GetArbeitsplan()};
                var dutyRosterGroupsByContract = new ts_DataDutyRoster_C(ts_evt.aktConnection, filter).GroupBy(n => n.Contract);

                // Vergleich von Vorwoche zu heute
                foreach (var dutyRosters in dutyRosterGroupsByContract)
                {
                    // Newest first, so drs[0] is the date itself when that day has a roster.
                    List<ts_DataDutyRoster> drs = dutyRosters.OrderByDescending(n => n.Date2).ToList();

                    // Nur dann behandeln, wenn es Kosistent ist                    
                    if (drs[0].Date == date)
                    {
                        // A non-empty roster on the date without working time means the person is
                        // not back, so the contract is skipped.
                        if (!drs[0].HasArbeitszeit() && !drs[0].IsEmpty)
                        {
                            continue;
                        }
                    }

                    // Walks back from the day before the date. The first day with working time
                    // ends the search with no result. The first sick-note day yields a return
                    // unless it is already posted healthy. Example: a day with neither, then a
                    // sick-note day two days back, yields that earlier day.
                    foreach (ts_DataDutyRoster entry in drs.Skip(drs[0].Date == date ? 1 : 0))
                    {
                        if (entry.HasArbeitszeit())
                        {
                            break;
                        }

                        if (entry.ContainsFormula(ts_DataTimeAccount.eFormula.ToBeSickNote))
                        {
                            if (entry.IsPostedHealthy)
                            {
                                break;
                            }
                            yield return new DutyDay(entry);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Limits the current user's writable departments to those whose owner group belongs to the
        /// Dienstplanung module.
        /// </summary>
        private IList<ts_DataDepartment> LoadDepartmentsWithWritePermission()
        {
            return ts_evt.BasicCache.DepartmentOfCurrentUserWrite.Where(dep => dep.OwnerGroup.Modul == ts_Module.Dienstplanung).ToList();
        }

        /// <summary>
        /// Finds the contracts active on that single date in any of the departments, including
        /// contracts where the department is not the main one.
        /// </summary>
        private IList<ts_DataContract> LoadContracts(DateTime date, IEnumerable<ts_DataDepartment> departments)
        {
            Zeitraum period = new Zeitraum(date);

            ContractFilter filter = new ContractFilter() {Period = period, Departments = departments, OnlyMainDepartment = false};
            IList<ts_DataContract> contracts = new ts_DataContract_C(ts_evt.aktConnection, filter);

            return contracts;
        }

        /// <summary>
        /// Builds a one-day note for the day after the entry's date from the T1 shift's type and
        /// planning status, then prints and sends it as an AnfrageKrankmeldung report. T1 must have
        /// a shift type, or the status conversion throws.
        /// </summary>
        public void PrintHealthMessage(DutyDay entry)
        {
            IWorkShift dpeDayEntry = entry.GetWorkShift(ts_Schicht.T1);

            ShiftNote shiftNote = new ShiftNote(DatePeriod.GetDatePeriodFromDateTime(entry.Date.AddDays(1), entry.Date.AddDays(1)), entry.Contract, dpeDayEntry.ShiftType)
                                  {ApplicationText = string.Empty, Status1 = ts_DataAZTypen.ConvertStatus(dpeDayEntry.PlanningStatus, dpeDayEntry.ShiftType.TimeAccount.Formula)};

            ShiftNoteConverter converter = new ShiftNoteConverter(shiftNote);
            ExecuteConverter.PrintAndSend(tsReportType.AnfrageKrankmeldung, converter, shiftNote.ToString(Jalbeno.Perso.Forms.Properties.Resources.ShiftDetailsViewService_HealthNote));
        }

        /// <summary>
        /// Picks the report type from the formula and prints and mails the note as Xlsx with an
        /// Xlsx mail body; the note's ToString is passed as both name arguments.
        /// </summary>
        private void ShowNoteAndMail(ts_DataTimeAccount.eFormula formula, ShiftNote shiftNote)
        {
            tsReportType rt = m_shiftService.GetReportTypeByFormula(formula);
            var reader = new ShiftNoteConverter(shiftNote);
            string name = shiftNote.ToString();
            ExecuteConverter.PrintAndSend(rt, reader, name, ts_FileTools.FileFormat.Xlsx, ts_FileTools.FileFormat.XlsxMailBody, name, null, shiftNote.Contract.OwnerGroup.Modul);
        }

        /// <summary>
        /// Prints the same report as Xlsx only, with no mail, under the contract's owner group
        /// module.
        /// </summary>
        private void ShowNote(ts_DataTimeAccount.eFormula formula, ShiftNote shiftNote)
        {
            tsReportType rt = m_shiftService.GetReportTypeByFormula(formula);
            var reader = new ShiftNoteConverter(shiftNote);
            ExecuteConverter.Print(rt, reader, ts_FileTools.FileFormat.Xlsx, ts_FileTools.FileFormat.Xlsx, shiftNote.Contract.OwnerGroup.Modul);
        }
    }
}
