/*
 * Builds a read-only artistic duty roster for one department. LoadData widens the viewed period by
 * two days on each side and picks the artistic contract rows, either from the contracts passed in
 * or through a contract filter. It then loads stored duty entries, cast shifts and absences,
 * merges them per contract into DutyRosterEntryForCast entries, and stores them in a DutyRoster
 * keyed by contract. Shift formulas are evaluated last, over slices of that roster. ContractRows
 * and GetDutyRosterRow throw until LoadData has run. IsLocked always returns false, Save does
 * nothing and EintragSaved ignores its handlers; ReloadData refreshes chosen contracts and drops
 * their cached warnings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Data.Extensions;
using Jalbeno.Core;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Formulas;
using Jalbeno.DataClasses.Formulas.Formulas;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan {
    public partial class ArtisticDutyRosterManager : IDutyRosterManager {
        /// <summary>
        /// Department whose work areas decide contract filtering and whether rows are grouped into
        /// sections.
        /// </summary>
        readonly ts_DataDepartment m_department;
        /// <summary>
        /// Viewed period as set by LoadData; GetDutyRosterRow and NumTage are based on it.
        /// </summary>
        DatePeriod m_period;
        /// <summary>
        /// Rows sorted by SortKey and carrying section flags; stays null until LoadData runs.
        /// </summary>
        DutyRosterContractRow[] m_contractPerso;
        DutyRoster m_dutyRoster;
        /// <summary>
        /// Viewed period widened by two days at each end. DutyRoster indices count from its start,
        /// so if the viewed period starts on the 10th, day index 0 is the 8th and the 10th is index
        /// 2.
        /// </summary>
        DatePeriod m_internalPeriod;
        /// <summary>
        /// Set by LoadData when every work area of the department has Sort -1; section flags are
        /// then not applied to rows.
        /// </summary>
        bool m_isGroupingByWorkareaDisabled;
        /// <summary>
        /// Maps ContractDepartmentId to its row; used for section flags and to decide which
        /// contracts ReloadData may refresh.
        /// </summary>
        IDictionary<int, DutyRosterContractRow> m_contractPersoIdDict;
        IndexedDataClassList<ts_DataContract> m_contracts;
        IndexedDataClassList<ts_DataPerson> m_personal;
        ts_DataRosterType m_workType;
        IList<FormulaInstanz> m_formulas;

        readonly CastFormulaTools m_castFormulaTools;
        /// <summary>
        /// Warnings per contract-department and week; ReloadData removes the entries of contracts
        /// it reloads.
        /// </summary>
        readonly Dictionary<ts_DataContractDepartment, Dictionary<YearWeek, List<IDutyRosterEntryWarning>>> m_warningsCache;

        public IndexedDataClassList<ts_DataPerson> Personen {
            // Built on first access from the distinct persons of the loaded contracts, then
            // reused.
            get { return m_personal ?? (m_personal = new IndexedDataClassList<ts_DataPerson>(m_contracts.Select(n => n.Person).Distinct().ToArray())); }
        }

        public DutyRosterContractRow [] ContractRows {
            get {
                // Guards against reading rows before LoadData has filled them.
                if (m_contractPerso == null) {
                    throw new NullReferenceException($"Internal Data not loaded! Use {nameof(LoadData)} first!");
                }
                return m_contractPerso;
            }
        }

        public IList<FormulaInstanz> Formulas => m_formulas;

        public Zeitraum Period => m_period.ToDate_DateTimePeriod();
        public bool ShowOnlyEnsemble { get; set; }

        public DateTime FormulaSunday { get; set; }

        public IndexedDataClassList<ts_DataContract> Contracts => m_contracts;

        public ts_DataRosterType ShiftDayPlan => m_workType;

        public bool IsLocked(DateTime date, ts_DataContract contract) => false;

        public bool IsLocked(ts_DataDutyRoster shift) => false;

        public void Save(ts_DataDutyRoster shift) {
            // noting to do, because no duty roster is saved
        }

        /// <summary>
        /// Replaces m_formulas; a null list becomes an empty one and nothing is calculated. Without
        /// a contract, every loaded contract takes part. Entry formulas are grouped by the period
        /// each reports for the date, and each group is calculated over roster slices covering that
        /// period. Cast formulas get one single-day step over all contracts.
        /// </summary>
        public void LoadShiftFormulas([CanBeNull]IList<FormulaInstanz> shiftFormulas, ts_DataContract contract = null, DateTime? formulaDate = null) {
            var contractIterator = contract != null
                                       ? new[] {contract}
                                       : m_contracts.Select(n => n);
            m_formulas = shiftFormulas ?? new List<FormulaInstanz>(0);
            if (m_formulas.Count == 0) return;
            // Without an explicit date, the FormulaSunday set by LoadData is used.
            var date = formulaDate ?? FormulaSunday;

            // The boolean key splits the list in two: entry formulas under true, all other
            // formulas under false.
            foreach (var grouped in m_formulas.GroupBy(n => n.Formula is IEntryFormula)) {
                if (grouped.Key) {
                    foreach (var formulaGroupedByPeriod in grouped.GroupBy(n => ((IEntryFormula)n.Formula).GetPeriod(date, Department))) {
                        var tp = DatePeriod.GetDatePeriodFromDateTimePeriod(formulaGroupedByPeriod.Key);
                        // Internal period is -2 to +2 from viewed period
                        var indexMo = tp.Start.Subtract(m_internalPeriod.Start).Days;
                        // The end index is indexMo + TotalDays - 1. For example, a seven-day
                        // formula period starting on the viewed start gives indexMo 2 and the
                        // slice 2 to 8.
                        var contracts = contractIterator.ToDictionary(n => n, n => m_dutyRoster.GetRow(n).GetRawDataRange(indexMo, indexMo + tp.TotalDays - 1));
                        var calculation = new ShiftEntryFormulaCalculationModel(tp.ToDate_DateTimePeriod(), m_workType, contracts, Department);
                        foreach (var brt in formulaGroupedByPeriod) {
                            brt.Formula.Calculate(calculation, brt.FormulaConfiguration.FormulaParameter);
                        }
                    }
                } else {
                    // Distinct keeps ToDictionary from throwing on repeated contracts. Each
                    // contract is paired with a new empty cast list, and this one dictionary is
                    // shared by every cast formula in the group.
                    var contracts = contractIterator.Distinct().ToDictionary(n => n, n => new List<ts_DataCast>(0));
                    foreach (var oneFormula in grouped) {
                        // Formulas that are neither entry nor cast formulas are skipped.
                        if (!(oneFormula.Formula is ICastFormula castFormula)) continue;
                        var step = new CastCountingFormulaModel {
                            Period = new Zeitraum(date),
                            Department = Department,
                            ContractsWithCasts = contracts
                        };
                        // Reset runs before every Calculate, so a formula instance starts from its
                        // reset state each time.
                        castFormula.Reset();
                        castFormula.Calculate(step, oneFormula.FormulaConfiguration.FormulaParameter);
                    }

                }
            }
        }

        /// <summary>
        /// A new empty list is returned on each call.
        /// </summary>
        public IList<ts_DataAZTypen> ShiftTypes => new List<ts_DataAZTypen>();

        public ts_DataDepartment Department => m_department;

        public bool ShowNoFreeDayWarning { get; set; }

        public bool ShowAllCastInEnsembleContract { get; set; }

        public bool UseWorkAreaFilter { get; set; }

        public bool ShowUncastedBasicCast { get; set; }

        public bool ShowCanceledActivityCast { get; set; }

        public ActivityFilter.PreLoading PreLoadActivityData { get; set; }

        /// <summary>
        /// Only the entry's date matters; the overload taking a date does the work.
        /// </summary>
        public IList<IDutyRosterEntryWarning> GetWarnings ([NotNull] ts_DataContractDepartment persoContract, [NotNull] IDataDienstplanEintrag idpe) {
            return GetWarnings(persoContract, idpe.Date);
        }

        /// <summary>
        /// Wraps the contract's full internal-period row in a DienstplanZeile that starts at the
        /// viewed period and spans NumTage days.
        /// </summary>
        public IDutyRosterRow GetDutyRosterRow(ts_DataContractDepartment contractPerso) {
            if (m_dutyRoster == null) {
                throw new NullReferenceException($"Internal Data not loaded! Use {nameof(LoadData)} first!");
            }
            var dienstplanZeile = m_dutyRoster.GetRow(contractPerso.Contract);
            // Because LoadData sets the internal start two days earlier, this offset is 2.
            var indexMo = m_period.Start.Subtract(m_internalPeriod.Start).Days;
            var dienstplan = new DienstplanZeile(contractPerso, dienstplanZeile, FormulaSunday, indexMo, NumTage);
            if (m_isGroupingByWorkareaDisabled) return dienstplan;
            // The dictionary indexer throws for a contract that LoadData did not load.
            dienstplan.IsStartOfSection = m_contractPersoIdDict[contractPerso.ContractDepartmentId].IsStartOfSection;
            dienstplan.IsEndOfSection = m_contractPersoIdDict[contractPerso.ContractDepartmentId].IsEndOfSection;
            return dienstplan;
        }

        public bool AllowEditCostUnitWorkingTime(DateTime date, ts_DataContract contract) {
            // artistic duty roster is not allowed to change working time
            return false;
        }

        /// <summary>
        /// The order of steps matters. The internal period must exist before the DutyRoster is
        /// created, entries are added to that roster before formulas read slices of it, and
        /// m_formulas is reset to empty before LoadShiftFormulas replaces it.
        /// </summary>
        public void LoadData(Zeitraum period, [CanBeNull] ts_DataRosterType art, DateTime startSumWeek, [CanBeNull]IList<FormulaInstanz> shiftFormulas, [CanBeNull]IEnumerable<ts_DataContractDepartment> persoContracts, IEnumerable<ts_DataBonus> bonuses = null) {
            m_period = DatePeriod.GetDatePeriodFromDateTimePeriod(period);
            // Set to the last day of startSumWeek's week, as computed by GetLastDayInWeek.
            FormulaSunday = startSumWeek.GetLastDayInWeek();
            // For a viewed period from the 1st to the 31st, the internal period runs from two days
            // before the 1st to two days after the 31st.
            m_internalPeriod = new DatePeriod(m_period.Start.AddDays(-2), m_period.End.AddDays(2));
            // All returns true for a department without work areas, so section grouping is then
            // off as well.
            m_isGroupingByWorkareaDisabled = Department.Arbeitsbereiche.All(c => c.Sort == -1);
            m_workType = art;
            m_formulas = new List<FormulaInstanz>(0);
            if (persoContracts == null) {
                m_contractPerso = LoadPersoContracts(m_period);
            } else {
                // Only contracts whose owner group is artistic are kept from the caller's list.
                m_contractPerso = CreateArtisticDutyRosterContractRow(persoContracts.Where(c => c.Contract.OwnerGroup.IsArtistic));
            }
            // ToDictionary throws if two rows share a ContractDepartmentId.
            m_contractPersoIdDict = m_contractPerso.ToDictionary(n => n.ContractPerso.ContractDepartmentId, n => n);
            var contr_persos = m_contractPerso.Select(c => c.ContractPerso).ToList();
            m_contracts = new IndexedDataClassList<ts_DataContract>(contr_persos.Select(c => c.Contract).ToArray());
            m_dutyRoster = new DutyRoster(m_internalPeriod.ToDate_DateTimePeriod(), m_contracts);
            LoadDutyRosterData(contr_persos);
            LoadShiftFormulas(shiftFormulas);
        }

        public int NumTage => m_period.TotalDays;

        /// <summary>
        /// Keeps cast shifts that are not canceled, or canceled ones that are pay-liable or count
        /// shifts for the contract's department. For ensemble contracts with
        /// showAllCastsInEnsembleContract set, every such shift in the period is kept. Otherwise
        /// shifts must also pass FilterCast against the contract's assigned productions. If any
        /// remain they are merged with the period's duty entries; otherwise only those duty entries
        /// are returned.
        /// </summary>
        static IList<IDataDienstplanEintrag> GetCastShiftFromCast
            ([NotNull]ts_DataContract contract, DatePeriod thisPeriod, [NotNull]IList<IDataDienstplanEintrag> dutyEntriesOfPerson, IActivityDepartmentInformationService ads, IList<CastShift> castShifts, bool showAllCastsInEnsembleContract) {
            var cs = castShifts.Where(n => !n.IsCanceled || (ads.GetActivityPayLiable(n.Activity, contract.ContractPerso?.WorkArea?.Department) || ads.GetShiftCount(n.Activity, contract.ContractPerso?.WorkArea?.Department) > 0));
            HashSet<CastShift> castHashSet;
            if (showAllCastsInEnsembleContract &&
                contract.ContractType.ContractTypesCategory ==
                ts_DataContractType.ts_ContractTypesCategory.Ensemble) {
                castHashSet = cs
                    .Where(c => thisPeriod.ContainsDate(c.Activity.Date2))
                    .ToHashSet();
            } else {
                var productions = contract.GetAssignedProductions(thisPeriod.ToDate_DateTimePeriod())
                                          .SelectMany(s => s.ProductionParts)
                                          .Select(p => p.ChildProduction).ToHashSet();

                // An empty set becomes null so that FilterCast skips the production check instead
                // of rejecting every shift.
                if (productions.Count == 0) productions = null;

                castHashSet = cs
                              .Where(c => thisPeriod.ContainsDate(c.Activity.Date2) && FilterCast(contract, c, productions))
                              .ToHashSet();
            }

            if (castHashSet.Count > 0) {
                return CreateCastBasedDutyEntries(contract,
                                                  dutyEntriesOfPerson.Where(n => thisPeriod.ContainsDate(n.Date2)),
                                                  castHashSet)
                      .ToList();
            }
            return dutyEntriesOfPerson.Where(n => thisPeriod.ContainsDate(n.Date2)).ToList();
        }

        /// <summary>
        /// Handlers are ignored, so subscribing has no effect and nothing is ever raised.
        /// </summary>
        public event EventHandler<DienstplanEventArgs> EintragSaved {
            add { }
            remove { }
        }

        /// <summary>
        /// Possible casts always pass. If productions are given, the activity's production, or one
        /// of its child parts, must be among them. Finally, a cast must belong to this contract or
        /// have no contract at all.
        /// </summary>
        static bool FilterCast(ts_DataContract contract, CastShift shift, [CanBeNull]HashSet<ts_DataProduction> productions) {
            if (shift.IsPossibleCast) return true;
            if (productions != null &&
                !productions.Contains(shift.Activity.Production) &&
                !shift.Activity.Production.ProductionParts.Any(p => productions.Contains(p.ChildProduction))) {
                return false;
            }
            return shift.Casts.Any(c => c.ContractId == contract.ContractId || !c.ContractId.HasValue);
        }

        /// <summary>
        /// Builds the cell texts in this order. First comes one cell per non-deleted absence shift.
        /// If the entry has working time and is a cast entry, a cast cell follows. Then comes
        /// either a struck-out cell for canceled casts, which ends the method, or a grey cell
        /// counting possible casts. Cells for shifts starting before 14:00 are put at the front.
        /// </summary>
        public IList<CellFormatAndText> GetShortCaption(bool issueWorkingMinutes, [NotNull] IDataDienstplanEintrag entry) {
            var retVal = new List<CellFormatAndText>(2);
            foreach (var oneAbsentShift in entry.GetAbsenceShifts().Where(n => n.AppStatus != eAppStatus.AppStatusDeleted)) {
                retVal.Add(new CellFormatAndText {
                    Colors = oneAbsentShift.Colors,
                    FontStyle = oneAbsentShift.FontStyle,
                    Text = oneAbsentShift.AbsentShift?.Code,
                });
            }

            // Entries without working time show only their absence cells.
            if (!entry.HasArbeitszeit()) return retVal;

            if (!(entry is DutyRosterEntryForCast cast)) return retVal;
            var pcs = cast.GetCastShifts();
            if (pcs.Count > 0) {
                var cell = new CellFormatAndText();
                // Colours come from the first activity whose type has colours; if none has any,
                // both colours stay Empty.
                var firstActivity = pcs.FirstOrDefault(n => !n.Activity.ActivityType.Colors.IsEmpty)?.Activity;
                // The cell is treated as read-only when any cast is assigned to a different
                // contract than this entry's.
                var isReadOnly = pcs.SelectMany(n => n.Casts).Any(n => n.ContractId.HasValue && n.ContractId != entry.Contract.ContractId);
                Color backColor = Color.Empty;
                Color foreColor = Color.Empty;
                if (firstActivity != null) {
                    // Alpha 30 gives a light tint of the type's back colour; an empty back colour
                    // becomes white.
                    backColor = firstActivity.ActivityType.BackColor.IsEmpty ? Color.White : Color.FromArgb(30, firstActivity.ActivityType.BackColor);
                    foreColor = firstActivity.ActivityType.ForeColor.IsEmpty ? Color.Black : firstActivity.ActivityType.ForeColor;
                }
                if (pcs.Any(n => n.Activity.ActivityType.IsPublic)) {
                    cell.FontStyle = FontStyle.Bold;
                }
                // FontStyle is assigned, not combined, so a public activity with SoBox or AbBox
                // status ends up Italic only.
                if (pcs.Any(n => n.Activity.ActivityStatus.StatusType == ts_AuffStatus.SoBox || n.Activity.ActivityStatus.StatusType == ts_AuffStatus.AbBox)) {
                    cell.FontStyle = FontStyle.Italic;
                }
                if (isReadOnly) {
                    cell.Colors = new BackAndForeColor(Color.White, Color.FromArgb(100, Color.Red));
                } else {
                    cell.Colors = new BackAndForeColor(backColor, foreColor);
                }
                // In minutes mode the text is the hour string of
                // WorkingMinutesWithPaidOffWorkingMinutes minus OtherWorkingMinutes; otherwise it
                // is the number of casts counted by m_castFormulaTools.
                cell.Text = issueWorkingMinutes ? IntegerExtensions.ToHourString(entry.WorkingMinutesWithPaidOffWorkingMinutes - entry.OtherWorkingMinutes) : m_castFormulaTools.Count(pcs.SelectMany(n => n.Casts)).ToString();
                // Start.Value throws if the first shift has no start; a start before 14:00 puts
                // the cell first, so morning work reads before evening work.
                if (pcs.First().Start.Value.Hour < 14) {
                    retVal.Insert(0, cell);
                } else {
                    retVal.Add(cell);
                }
            }
            var canceledCastShifts = cast.GetCanceledCastShifts();
            // Canceled casts are shown only in count mode. This branch returns early, so possible
            // casts are not shown with it.
            if (canceledCastShifts.Count > 0 && !issueWorkingMinutes) {
                var cell = new CellFormatAndText {
                    FontStyle = FontStyle.Strikeout,
                    Text = m_castFormulaTools.Count(canceledCastShifts.SelectMany(n => n.Casts)).ToString()
                };
                if (canceledCastShifts.First().Start.Value.Hour < 14) {
                    retVal.Insert(0, cell);
                } else {
                    retVal.Add(cell);
                }
                return retVal;
            }
            // Three possible cast shifts, for example, give the text "?3".
            var pcsl = cast.GetPossibleCastShifts();
            if (pcsl.Count > 0) {
                retVal.Add(new CellFormatAndText {
                    Colors = new BackAndForeColor(Color.Empty, Color.DarkGray),
                    Text = "?" + pcsl.Count,
                });
            }

            return retVal;
        }
        /// <summary>
        /// Both dictionaries are keyed by person. Cast data is merged first, then absences are
        /// added to the resulting list, so an absence can land on an entry that already wraps
        /// casts.
        /// </summary>
        public static IList<IDataDienstplanEintrag> MergePersonsDutyRosterEntriesWithCastAndAbsentData(
            DatePeriod period, [NotNull]ts_DataContract contract,
            [NotNull]IList<IDataDienstplanEintrag> dutyEntriesOfPerson,
            [NotNull]Dictionary<ts_DataPerson, List<CastShift>> castShiftsDictionary,
            [NotNull]Dictionary<ts_DataPerson, List<ts_DataPersStatus>> absentDataDictionary, IActivityDepartmentInformationService ads, bool showAllCastInEnsembleContract) {
            if (castShiftsDictionary.TryGetValue(contract.Person, out var cs)) {
                dutyEntriesOfPerson = GetCastShiftFromCast(contract, period, dutyEntriesOfPerson, ads, cs, showAllCastInEnsembleContract);
            }
            // AddAbsentData changes the list in place and needs a mutable list, which both earlier
            // paths supply through ToList.
            if (absentDataDictionary.TryGetValue(contract.Person, out var pss)) {
                AddAbsentData(contract, period, dutyEntriesOfPerson, pss);
            }
            return dutyEntriesOfPerson;
        }

        [CanBeNull]
        public IList<ts_DataWorkArea> WorkAreas { get; set; }

        public ts_DataProduction Production { get; set; }

        /// <summary>
        /// Queries contracts of the main department for the period. The result is narrowed to
        /// persons with a basic cast when a Production is set, to the chosen or department work
        /// areas, and to ensemble contracts if ShowOnlyEnsemble is set. An empty array is returned
        /// when nothing matches.
        /// </summary>
        DutyRosterContractRow[] LoadPersoContracts(DatePeriod period) {
            var retVal = new DutyRosterContractRow[0];
            var filter = new ContractFilter {
                Period = period.ToDate_DateTimePeriod(),
                OnlyMainDepartment = true,
                PreLoadingData = ContractFilter.PreLoading.Rolle
            };
            // A basic-cast person filter is applied only if a season is found for the period.
            if (Production != null) {
                var season = ts_DataSeason_C.GetSeasonFromPeriod(period);
                if (season != null) {
                    var basicCasts = new ts_DataBasicCast_C(ts_evt.aktConnection, new BasicCastFilter {
                        Production = Production,
                        Season = season
                    });
                    filter.Persons = basicCasts.Select(n => n.Person);
                }
            }
            if (UseWorkAreaFilter) {
                filter.Workareas = WorkAreas;
            } else {
                filter.Workareas = m_department.Arbeitsbereiche;
            }
            if (ShowOnlyEnsemble) {
                filter.ContractTypeTypes = new []{ ts_DataContractType.ts_ContractTypesCategory.Ensemble};
            }
            var cnc = new ts_DataContract_C(ts_evt.aktConnection, filter);
            // Roles and persons are loaded only when contracts were found.
            if (cnc.Count > 0) {
                cnc.LoadRolleContract(onlyActual: true);
                cnc.LoadPersonen();
                retVal = CreateArtisticDutyRosterContractRow(cnc.GetFilterMatchingPersoContracts().ToList());
            }
            return retVal;
        }

        /// <summary>
        /// Sorts by SortKey and marks section borders wherever WorkAreaId changes. For WorkAreaIds
        /// 5, 5, 7 the first row starts a section, the second ends one and the third starts one.
        /// Since lastWa starts at -1, the first row starts a section unless its WorkAreaId is -1.
        /// </summary>
        DutyRosterContractRow [] CreateArtisticDutyRosterContractRow(IEnumerable<ts_DataContractDepartment> contracts) {
            var retVal = contracts.OrderBy(n => n.SortKey).Select(n => new DutyRosterContractRow(n)).ToArray();
            int lastWa = -1;
            for (int i = 0; i < retVal.Length; i++) {
                if (retVal[i].ContractPerso.WorkAreaId != lastWa) {
                    lastWa = retVal[i].ContractPerso.WorkAreaId;
                    retVal[i].IsStartOfSection = true;
                    if (i > 0) {
                        retVal[i-1].IsEndOfSection = true;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Only contracts that LoadData already loaded are refreshed, but cached warnings are
        /// dropped for every contract passed in. Existing roster entries are deleted before the new
        /// ones are added.
        /// </summary>
        public void ReloadData (IList<ts_DataContractDepartment> persoContracts) {
            var contractPerso = persoContracts.Where(c => m_contractPersoIdDict.ContainsKey(c.ContractDepartmentId)).ToList();
            foreach (var c in persoContracts) {
                if (m_warningsCache.ContainsKey(c)) {
                    m_warningsCache.Remove(c);
                }
            }
            LoadDutyRosterData(contractPerso, true);
        }

        /// <summary>
        /// Loads over the whole internal period, so the two extra days at each end are filled too.
        /// </summary>
        void LoadDutyRosterData(IList<ts_DataContractDepartment> persoContracts, bool deleteExistingEntries = false) {
            var wholePeriod = m_internalPeriod;
            var entrys = LoadDutyEntries(wholePeriod, persoContracts, m_workType);
            var wholePersons = persoContracts.Select(c => c.Contract.Person).Distinct().ToList();
            // Both dictionaries are null when no contracts are given; the loop below then does not
            // run.
            var (castShiftsSortedByDatesForPerson, absentDataSortedByDateForPerson) = LoadArtisticCastAndAbsentData(wholePeriod, wholePersons, ShowUncastedBasicCast, ShowCanceledActivityCast, PreLoadActivityData);
            
            foreach (var c in persoContracts) {
                var contract = c.Contract;
                if (deleteExistingEntries) {
                    m_dutyRoster.DeleteEintraege(contract);
                }
                IList<IDataDienstplanEintrag> dutyEntriesOfPerson;
                if (entrys.TryGetValue(contract.ContractId, out var contractEntries)) {
                    // Sorting by date and then by descending rank puts the highest-ranked entry
                    // first for each day; AddAbsentData's FindIndex then hits that entry.
                    dutyEntriesOfPerson = contractEntries.Where(n => wholePeriod.ContainsDate(n.Date2)).OrderBy(n => n.Date).ThenByDescending(n => n.DutyRosterTypes.DutyRosterEntryTypeRank).Cast<IDataDienstplanEintrag>().ToList();
                } else {
                    dutyEntriesOfPerson = new List<IDataDienstplanEintrag>(0);
                }
                dutyEntriesOfPerson = MergePersonsDutyRosterEntriesWithCastAndAbsentData(wholePeriod, contract, dutyEntriesOfPerson, castShiftsSortedByDatesForPerson, absentDataSortedByDateForPerson, m_castFormulaTools.DepartmentInformationService, ShowAllCastInEnsembleContract);
                m_dutyRoster.AddEintraege(contract, dutyEntriesOfPerson);
            }
        }

        /// <summary>
        /// Loads duty entries of the roster type for the contracts and groups them by ContractId;
        /// bonuses are loaded before grouping.
        /// </summary>
        Dictionary<int, List<ts_DataDutyRoster>> LoadDutyEntries(DatePeriod totalPeriod, IEnumerable<ts_DataContractDepartment> persoContracts, ts_DataRosterType workType) {
            var filter = new DienstplanFilter(totalPeriod.ToDate_DateTimePeriod()) {
                PersoContracts = persoContracts,
                DutyRosterTypes = workType
            };
            var dpc = new ts_DataDutyRoster_C(ts_evt.aktConnection, filter);
            dpc.LoadZulagen();
            return dpc.GroupBy(n => n.ContractId).ToDictionary(n=> n.Key, n=> n.ToList());
        }

        /// <summary>
        /// Walks each day of an absence that overlaps the period. If the day has no entry, a new
        /// cast entry without a base entry is added. A plain entry is wrapped in a cast entry, and
        /// an existing cast entry gets the absence appended. An absence from the 3rd to the 5th
        /// with a period starting on the 4th touches the 4th and 5th.
        /// </summary>
        static void AddAbsentData(
            ts_DataContract contract, DatePeriod thisPeriod,
            [NotNull]IList<IDataDienstplanEintrag> dutyEntriesOfPerson,
            IList<ts_DataPersStatus> status) {
            foreach (var ds in status) {
                var absenceZeitraum = new DatePeriod(ds.StartDate, ds.EndDate);
                var overlapping = absenceZeitraum.GetOverlappingPeriod(thisPeriod);
                if (!overlapping.HasValue) continue;
                foreach (var date in overlapping.Value.Days) {
                    // FindIndex returns the first entry for that day, so further entries on the
                    // same day stay unchanged.
                    var index = dutyEntriesOfPerson.FindIndex(n => n.Date2 == date);
                    if (index == -1) {
                        var d = new DutyRosterEntryForCast(null, date, contract, new List<AbsentWorkShift>{
                            new PersStatusWorkShift(ds, date)
                        });
                        dutyEntriesOfPerson.Add(d);
                    } else {
                        var dutyEntry = dutyEntriesOfPerson[index];
                        if (!(dutyEntry is DutyRosterEntryForCast)) {
                            var d = new DutyRosterEntryForCast(dutyEntriesOfPerson[index], date, contract, new List<AbsentWorkShift>{
                                new PersStatusWorkShift(ds, date)
                            });
                            dutyEntriesOfPerson[index] = d;
                        } else {
                            var d = (DutyRosterEntryForCast)dutyEntry;
                            d.Shifts.Add(new PersStatusWorkShift(ds, date));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Yields lazily and removes matched cast shifts from castHashSet while it runs, so the
        /// caller's set is changed during enumeration. Duty entries come out in input order,
        /// followed by cast shifts left without a duty entry, grouped by date.
        /// </summary>
        [ItemNotNull, NotNull]
        static IEnumerable<IDataDienstplanEintrag> CreateCastBasedDutyEntries(
            [NotNull]ts_DataContract contract,
            [NotNull]IEnumerable<IDataDienstplanEintrag> dutyEntriesOfPerson,
            [NotNull]HashSet<CastShift> castHashSet) {
            // Each cast shift becomes a PossibleCastWorkShift inside a new cast entry for the
            // given date.
            DutyRosterEntryForCast WrapCasts(IDataDienstplanEintrag dutyEntry, Date date, IEnumerable<CastShift> casts) =>
                new DutyRosterEntryForCast(
                    dutyEntry, date, contract, from Castshift in casts
                    select new PossibleCastWorkShift(null, Castshift) {
                        Description = "Künstlerischer Dienstplan"
                    }
                );

            foreach (var dutyEntry in dutyEntriesOfPerson) {
                // no CastShift for given date -> just yield it back
                if (!castHashSet.Any(c => c.Date == dutyEntry.Date2)) {
                    yield return dutyEntry;
                } else { // we have at least one CastShift for this date
                    // wrap existing CastShifts as usual
                    var castshiftsOnThisDate = castHashSet.Where(c => c.Date == dutyEntry.Date2).ToList();
                    foreach (var cs in castshiftsOnThisDate) {
                        castHashSet.Remove(cs);
                    }

                    yield return WrapCasts(dutyEntry, dutyEntry.Date2, castshiftsOnThisDate);
                }
            }
            // casts on dates without a duty entry get an entry of their own
            foreach (var castsOnDate in castHashSet.GroupBy(c => c.Date).ToList()) {
                yield return WrapCasts(null, castsOnDate.Key, castsOnDate);
            }
        }

        /// <summary>
        /// Returns (null, null) when there are no persons. Casts and absences are loaded with the
        /// canceled flag, and possible cast dates are added if requested. Union removes duplicates,
        /// and the result is grouped per person and sorted by start. If no ICastService is
        /// registered, the cast dictionary stays null.
        /// </summary>
        public static
            (Dictionary<ts_DataPerson, List<CastShift>> CastShiftSortedByDateForPerson,
                Dictionary<ts_DataPerson, List<ts_DataPersStatus>> AbsentDataSortedByDateForPerson)
            LoadArtisticCastAndAbsentData (DatePeriod period, IList<ts_DataPerson> persons, bool loadPossibleCast, bool loadCanceledActivityCastAndAbsentData, ActivityFilter.PreLoading preLoad) {
            if (persons.Count == 0) return (null, null);
            var casts = GetCast(period, persons, loadCanceledActivityCastAndAbsentData, preLoad);
            var absentData = GetAbsentData(period, persons, loadCanceledActivityCastAndAbsentData);
            // Sortiert nach Personen und dann nach CastShifts (MEHRmale nach Datum)
            IEnumerable<CastShift> possibleShifts;
            if (loadPossibleCast) {
                possibleShifts = PossibleCastDates.GetPossibleCastDate(persons, period.ToDate_DateTimePeriod(), null, null)
                                                  .Select(n => new CastShift(n.Person, n.Activity) {Description = n.Description});
            } else {
                possibleShifts = new List<CastShift>();  // nicht verfügbar durch Besetzung/Status wird nicht berücksichtigt
            }

            Dictionary<ts_DataPerson, List<CastShift>> castShiftSortedByDateForPerson = null;
            if (Dependency.TryResolve<ICastService>(out var cs)) {
                // Union compares shifts by their equality, so a shift that is both cast and
                // possible appears once.
                castShiftSortedByDateForPerson = cs.GetCastShifts(casts).Values.Union(possibleShifts).GroupBy(n => n.Person).ToDictionary(n => n.Key, n => n.OrderBy(c => c.Start).ToList());
            }
            var absentDataSortedByDateForPerson = absentData.GroupBy(n=> n.Person).ToDictionary(n=> n.Key, n=> n.ToList());
            return (castShiftSortedByDateForPerson, absentDataSortedByDateForPerson);
        }

        /// <summary>
        /// Absences are limited to the status types held in the basic cache; loadCanceled also
        /// brings in canceled ones.
        /// </summary>
        public static IList<ts_DataPersStatus> GetAbsentData(DatePeriod period, IList<ts_DataPerson> persons, bool loadCanceled) {
            var filter = new PersStatusFilter {
                Period = period.ToDate_DateTimePeriod(),
                Persons = persons,
                PreloadPersons = true,
                WithCanceled = loadCanceled,
                PersAbsenceReasons = ts_evt.BasicCache.GetData_C<ts_DataStatusTyp_C>(ts_BasicData.ts_DataStatusTyp)
            };
            return new ts_DataPersStatus_C(ts_evt.aktConnection, filter);
        }

        /// <summary>
        /// Canceled casts are never loaded, while canceled activities follow the flag. Activities,
        /// their productions and time flows are loaded before the casts are returned.
        /// </summary>
        public static IList<ts_DataCast> GetCast(DatePeriod period, IList<ts_DataPerson> persons, bool loadCanceled, ActivityFilter.PreLoading preLoad) {
            var filter = new CastFilter {
                Period = period.ToDate_DateTimePeriod(),
                Persons = persons,
                PreloadActivities = false,
                WithCanceledCast = false,
                WithCanceledActivities = loadCanceled
            };
            var casts = new ts_DataCast_C(ts_evt.aktConnection, filter);
            var activities = casts.LoadActivities(preLoad);
            var productions = activities.LoadStuecke(false, false, false);
            productions.LoadTimeFlows();
            return casts;
        }
    }
}
