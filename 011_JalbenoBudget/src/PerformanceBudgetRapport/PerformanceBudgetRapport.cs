/*
 * Builds a performance budget report from a plan chosen in the settings control. CreateFilter
 * copies the control's settings into m_settings and writes Period into the filter and header.
 * CreateDocument reads that filter, so it relies on CreateFilter having set the period. It loads
 * performance rows and may add workforce costs. It then collects cast fees through one
 * CastFeeManager and gathers fees for roles without a cast member in up to three ways, chosen per
 * owner group. It adds ProductionBudget rows for production parts, attaches the fees to each
 * performance row and passes the combined list to PerformanceBudgetRapportRenderer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Budget.Properties;
using Jalbeno.Core.Artistic.PersonPayOffReport;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Plan;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Dispo.Cast;
using Jalbeno.Dispo.Productions.Models;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;
using ts_DataActivity = Jalbeno.DataClasses.Dispo.ts_DataActivity;
using ts_DataCast = Jalbeno.DataClasses.Dispo.ts_DataCast;
using ts_DataContractEngagement = Jalbeno.DataClasses.Personal.ts_DataContractEngagement;
using ts_DataOwnerGroup = Jalbeno.DataClasses.Security.ts_DataOwnerGroup;
using ts_DataPlanColumn = Jalbeno.DataClasses.Plan.ts_DataPlanColumn;
using ts_DataProduction = Jalbeno.DataClasses.Dispo.ts_DataProduction;
using ts_DataSeason = Jalbeno.DataClasses.Dispo.ts_DataSeason;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Budget.Forms;

namespace Jalbeno.Budget.PerformanceBudgetRapport
{
    public partial class PerformanceBudgetRapport : TSDocumentReportBase, ITSDocumentArtisticReport
    {
        /// <summary>
        /// Settings user interface, created once in the constructor; its Settings object is the one
        /// CreateFilter reads back.
        /// </summary>
        private readonly PerformanceBudgetRapportSettingControl m_reportControl;
        /// <summary>
        /// Starts as the same instance handed to the control, and is reassigned from the control on
        /// every CreateFilter call.
        /// </summary>
        private PerformanceBudgetRapportRuntimeSettings m_settings;
        public const string IncomeSumFromColumns = "incomeSumFromColumns";
        public const string CostsSumFromColumns = "costsSumFromColumns";
        public const string ContributionMarginFromColumns = "contributionMarginFromColumns";
        public const string ContributionMarginPercentFromColumns = "contributionMarginPercentFromColumns";

        /// <summary>
        /// The control receives the settings object created here, so the control and the report
        /// edit one instance until CreateFilter reads it back.
        /// </summary>
        public PerformanceBudgetRapport(IPlanSettingsService planSettingsService)
        {
            m_settings = new PerformanceBudgetRapportRuntimeSettings();
            m_reportControl = new PerformanceBudgetRapportSettingControl(planSettingsService) { Settings = m_settings };
        }

        /// <summary>
        /// Always succeeds with an empty message. Because m_settings is the control's own object,
        /// the period and header written here stay on it, and each call builds the header from the
        /// header left by the previous call.
        /// </summary>
        public override bool CreateFilter(out string msg)
        {
            m_settings = m_reportControl.Settings;
            m_settings.Filter.Period = Period;
            m_settings.Header = Period.ToString().AddLine(m_settings.Header);
            msg = string.Empty;
            return true;
        }

        public override System.Windows.Forms.Control SettingsControl => m_reportControl;

        public override string Caption => Resources.PerformanceCostsIncomeRapport_Caption;

        /// <summary>
        /// With no plan selected, an empty document is returned and nothing is loaded.
        /// </summary>
        protected override TsDocument CreateDocument()
        {
            if (m_settings.Plan == null)
                return new TsDocument();

            // The persons flag is OR-ed into Preload so any preloading already requested by the
            // filter is kept.
            m_settings.Filter.Preload |= Jalbeno.DataClasses.Dispo.ActivityFilter.PreLoading.Persons;
            // Rows are held as IPerformanceBudgetRow so that ProductionBudget rows can later be
            // appended to the same list and rendered together.
            var performances = PerformancesBg.GetPerformanceBGList(m_settings.Filter, true).Cast<IPerformanceBudgetRow>().ToList();

            // Honorar der Workforces kalkulieren
            if (m_settings.Plan.PerformanceBudgetPlanSettings.WithWorkforces)
            {
                // When no workforce plan is set, the null-conditional yields null and the
                // workforce cost step is skipped for every row.
                var workforceSettings = m_settings.Plan.PerformanceBudgetPlanSettings.WorkforcePlan?.PlanSettings.StageCalculationSettings;
                if (workforceSettings != null)
                    performances.ForEach(m =>
                    {
                        WorkforceCostCalculation.WorkforceCostCalculationService.CalculateWorkforceCosts(m, workforceSettings);
                    });
            }

            // A plan column counts as a fee column only if its first layout's content path
            // contains "fees" (any letter case) and it carries converter settings. Its settings
            // are then deserialized into PerformanceBudgetRapportFeeColumnSettings.
            var converterFieldSettingsSerializerService = Dependency.Resolve<IConverterFieldSettingsSerializerService>();
            var feesColumns = m_settings.Plan.PlanCols
                                        .Where(n => n.Layout[0].ContentPath.ContainsIC("fees")
                                               && !string.IsNullOrEmpty(n.Layout[0].ConverterSettings))
                                        .Select(n => converterFieldSettingsSerializerService.GetSettingsObject(n.Layout[0].ConverterSettings, typeof(PerformanceBudgetRapportFeeColumnSettings)))
                                        .Cast<PerformanceBudgetRapportFeeColumnSettings>()
                                        .ToList();

            // Prepare fee columns.
            var calcGuestHonoraryOwnerGroups = feesColumns.Where(n => n.XmlSetting.Output != FeeOutput.NonCastRoles).SelectMany(n => n.XmlSetting.OwnerGroups).Distinct().ToList();
            // Owner groups are split by each fee column's output. A CastRoles column feeds only
            // the cast fee groups above, a NonCastRoles column feeds only this list, and any other
            // output feeds both. Duplicates across columns are removed.
            var uncastedOwnerGroups = feesColumns.Where(n => n.XmlSetting.Output != FeeOutput.CastRoles).SelectMany(n => n.XmlSetting.OwnerGroups).Distinct()
                                                 .ToList();
            // Each owner group names how its vacant roles are priced. Placeholder roles go through
            // GetUncastedFees, basic cast through AddFeeByBasicCast and position cost centers
            // through AddFeesByEmptyRoleGroupSize.
            var hasAutoCalculationByEmptyRoleGroupSize = uncastedOwnerGroups.Any(n => n.VacantCastCalculationBy == ts_DataOwnerGroup.VacantCastCalculation.PlaceholderRoles);
            var uncastedByBasicCastGroups = uncastedOwnerGroups.Where(n => n.VacantCastCalculationBy == ts_DataOwnerGroup.VacantCastCalculation.BasicCast).ToList();
            var positionsWithCostCenters = uncastedOwnerGroups.Where(n => n.VacantCastCalculationBy == ts_DataOwnerGroup.VacantCastCalculation.PositionCostCenter).ToList();

            // Prepare production fees.
            bool hasCostColumn = m_settings.Plan.PlanCols.Any(n => n.Layout[0].ContentPath.EqualsIC("costs"));
            // Productions come only from the loaded performances here; lump-sum fees can add more
            // productions further down.
            var productions = performances.Select(n => n.Production).Distinct().ToList();

            // When no cost centers are selected the filter stays null; otherwise the selection is
            // copied into a HashSet. Guest fee calculation items are added only when the plan asks
            // for calculated guest fees.
            var castFeeManager = new CastFeeManager(m_settings.Filter.Period, calcGuestHonoraryOwnerGroups)
            {
                CostCenterFilter = m_settings.CostCenters != null ? new HashSet<Jalbeno.DataClasses.Budget.ts_DataCostCenter>(m_settings.CostCenters) : null,
                PositionsWithoutCostCenters = m_settings.PositionsWithoutCostCenters,
                MaturityCostTypeFilter = null,
                PreLoadContractDetails = true,
                AddCalculationIRehearsalItems = true,
                AddCalculationItems = m_settings.Plan.PerformanceBudgetPlanSettings.WithCalculatedGuestFee
            };
            // Contracts and persons are loaded before the fee queries below read from the manager.
            castFeeManager.LoadContractsAndPersons();

            // Both stay null unless filled below; later code checks uncastedPerformanceFees for
            // null before use.
            Dictionary<ts_DataProduction, List<ProductionRoleContract>> uncastedProductionFees = null;
            Dictionary<ts_DataActivity, List<NotCastedFeeItem>> uncastedPerformanceFees = null;
            if (hasAutoCalculationByEmptyRoleGroupSize)
                (uncastedPerformanceFees, uncastedProductionFees) = GetUncastedFees(productions, castFeeManager);

            // If the placeholder mode produced no dictionary, an empty one is created so both
            // helpers can merge into it by activity.
            if (uncastedByBasicCastGroups.Count > 0 || positionsWithCostCenters.Count > 0)
            {
                if (uncastedPerformanceFees == null)
                    uncastedPerformanceFees = new Dictionary<ts_DataActivity, List<NotCastedFeeItem>>();

                if (uncastedByBasicCastGroups.Count > 0) AddFeeByBasicCast(uncastedByBasicCastGroups, uncastedPerformanceFees);
                if (positionsWithCostCenters.Count > 0)
                    AddFeesByEmptyRoleGroupSize(positionsWithCostCenters, uncastedPerformanceFees);
            }

            if (m_settings.Plan.PerformanceBudgetPlanSettings.WithProductionLumpSums)
            {
                // Per-production and monthly lump sums are combined, and entries without a
                // production are dropped.
                var prodFees = castFeeManager.GetProductionFees().Union(castFeeManager.GetMonthlyProductionFees())
                                             .Where(n => n.Production != null);

                // Productions that have lump sums but no loaded performance are added here, before
                // creation fees are filtered out. A production whose only lump sums are creation
                // fees is therefore still visited and may still get cost rows.
                productions = productions.Union(prodFees.Select(n => n.Production)).Distinct().ToList();
                if (!m_settings.Plan.PerformanceBudgetPlanSettings.WithProductionCreationLumpSums)
                    prodFees = prodFees.Where(n => !IsCreationFee(n));
                var prodFeeDict = prodFees.GroupBy(n => n.Production).ToDictionary(n => n.Key, n => n.ToList());

                // Rows are built for each production part (its ChildProduction), not for the
                // production itself, so a production without parts adds no rows.
                foreach (var production in productions)
                {
                    // Portionen
                    foreach (var productionPart in production.ProductionParts.Select(n => n.ChildProduction))
                    {
                        // Hinzufügen von Honoraren
                        var productionBudgets = new List<ProductionBudget>();
                        // Fee rows are added first into an empty list, so the cost and uncasted
                        // steps after it can reuse a creation row that already exists. For
                        // example, a creation fee and a creation cost dated the same day end up on
                        // one row.
                        AddFlatFees2ProductionBudget(productionPart, prodFeeDict, ref productionBudgets);

                        //Hinzufügen von Kosten
                        if (hasCostColumn) AddCosts2ProductionBudget(productionPart, ref productionBudgets);

                        // Hinzufügen von nicht zugeordneten Produktionshonoraren
                        if (hasAutoCalculationByEmptyRoleGroupSize && m_settings.Plan.PerformanceBudgetPlanSettings.WithProductionCreationLumpSums)
                            AddUncastedProductionFee2ProductionBudget(productionPart, uncastedProductionFees, ref productionBudgets);

                        // Production rows join the performance list so the renderer receives them
                        // alongside the performances.
                        performances.AddRange(productionBudgets);
                    }
                }
            }

            // Cast fees are keyed by the ActivityId of each item's first cast, so every item is
            // expected to carry at least one cast.
            var performanceFeeItems = castFeeManager.GetCastFees().GroupBy(n => n.Casts.First().ActivityId).ToDictionary(n => n.Key, n => n.ToList());
            foreach (var performance in performances)
            {
                // Only PerformancesBg rows receive fees; ProductionBudget rows already hold
                // theirs.
                if (performance is PerformancesBg p)
                {
                    // CastFees is always replaced with a new list, including when the activity has
                    // no cast fees.
                    if (performanceFeeItems.TryGetValue(p.Activity.ActivityId, out var fees))
                        p.CastFees = fees.Cast<IFeeSelector>().ToList();
                    else
                        p.CastFees = new List<IFeeSelector>();


                    // Uncasted fees are keyed by the activity object itself, whereas cast fees
                    // above are keyed by ActivityId.
                    if (uncastedPerformanceFees != null && uncastedPerformanceFees.TryGetValue(p.Activity, out var nonCastFees))
                        p.CastFees.AddRange(nonCastFees);
                }
            }

            var renderer = new PerformanceBudgetRapportRenderer(m_settings);
            return renderer.CreateDocument(performances);
        }

        /// <summary>
        /// Merges the fees calculated from empty roles for position cost center groups into the
        /// shared dictionary, appending to an activity that already has entries.
        /// </summary>
        private void AddFeesByEmptyRoleGroupSize(List<ts_DataOwnerGroup> byNonCastGroups, Dictionary<ts_DataActivity, List<NotCastedFeeItem>> uncastedPerformanceFees)
        {
            var fees = RoleBonusList.GetCalculationFeesByEmptyRoles(m_settings.Filter, byNonCastGroups);
            foreach (var pair in fees)
                if (uncastedPerformanceFees.ContainsKey(pair.Key))
                    uncastedPerformanceFees[pair.Key].AddRange(pair.Value);
                else
                    uncastedPerformanceFees.Add(pair.Key, pair.Value);
        }

        /// <summary>
        /// Loads the period's contracts for the basic cast groups, with persons, and turns their
        /// calculated bonuses into one NotCastedFeeItem per entry, grouped by activity. An entry
        /// without a role is attributed to its contract's owner group. Its fee is the FeeValue
        /// part, it takes the contract's effective cost center and its cost type is Compensation.
        /// </summary>
        private void AddFeeByBasicCast(List<ts_DataOwnerGroup> byBasicCastGroups, Dictionary<ts_DataActivity, List<NotCastedFeeItem>> uncastedPerformanceFees)
        {
            var uncastedContracts = new Jalbeno.DataClasses.Personal.ts_DataContract_C(Jalbeno.DataClasses.Global.ts_evt.aktConnection,
                                                                                        new Jalbeno.DataClasses.Personal.ContractFilter { Period = m_settings.Filter.Period, OwnerGroups = byBasicCastGroups });
            uncastedContracts.LoadPersonen();
            var fees = RoleBonusList.GetCalculationBonusByBasicCast(m_settings.Filter, uncastedContracts);

            foreach (var g in fees.GroupBy(n => n.Activity))
            {
                var itemsByHonoraryGroup = g.Select(nc =>
                {
                    var item = nc.Role == null ? new NotCastedFeeItem(nc.Contract.OwnerGroup) : new NotCastedFeeItem(nc.Role);
                    item.Fee = nc.GetValue(FeeValuePart.FeeValue);
                    item.CostCenter = nc.Contract.EffectiveCostCenter;
                    item.CostType = Jalbeno.DataClasses.Personal.MaturityCostType.Compensation;
                    return item;
                });

                // The item sequence is lazy; AddRange enumerates it once for an existing key, and
                // ToList materializes it for a new key.
                if (uncastedPerformanceFees.ContainsKey(g.Key))
                    uncastedPerformanceFees[g.Key].AddRange(itemsByHonoraryGroup);
                else
                    uncastedPerformanceFees.Add(g.Key, itemsByHonoraryGroup.ToList());
            }
        }

        /// <summary>
        /// Only Cost3 entries whose calculation date falls inside Period are used, grouped by that
        /// date. A creation row with the same date is reused, and its Costs are replaced rather
        /// than merged.
        /// </summary>
        private void AddCosts2ProductionBudget(Jalbeno.DataClasses.Dispo.ts_DataProduction production, ref List<ProductionBudget> prodBudgetList)
        {
            // Kosten
            // Erstellung / Produktionskosten
            foreach (var cost in production.Costs.Where(n => n.Cost.CostOrIncome == Jalbeno.DataClasses.Dispo.CostIncome.Cost3 &&
                                                             Period.ContainsDate(n.CalculationDate)).GroupBy(n => n.CalculationDate))
            {
                var prodBudget = prodBudgetList.FirstOrDefault(n => n.IsCreationCostsRow && n.Date == cost.Key);
                if (prodBudget == null)
                {
                    prodBudget = new ProductionBudget(production) { IsCreationCostsRow = true, Date = cost.Key };
                    prodBudgetList.Add(prodBudget);
                }
                prodBudget.Costs = cost.ToList();
            }
        }

        /// <summary>
        /// One new row per combination of date and creation flag. For example, lump sums on one
        /// day, two of them creation fees and one not, give two rows for that day. Productions
        /// without lump sums are left unchanged.
        /// </summary>
        private static void AddFlatFees2ProductionBudget(ts_DataProduction production, Dictionary<ts_DataProduction, List<FeeProductionItems>> prodFees, ref List<ProductionBudget> prodBudgetList)
        {
            if (!prodFees.TryGetValue(production, out var ff)) return;

            // Pauschalhonorare
            foreach (var fee in ff.GroupBy(n => new Tuple<DateTime, bool>(n.Date, IsCreationFee(n))))
                prodBudgetList.Add(new ProductionBudget(production)
                {
                    Date = fee.Key.Item1,
                    FeeItems = fee.ToList(),
                    IsCreationCostsRow = fee.Key.Item2,
                    FeeType = DisplayedFeeType.FeeProduction
                });
        }

        /// <summary>
        /// Role contracts are split by whether the role belongs to the production team, and that
        /// flag becomes IsCreationCostsRow. The first row with a matching flag is reused whatever
        /// its date; otherwise a new row dated Period.End is added.
        /// </summary>
        private void AddUncastedProductionFee2ProductionBudget(Jalbeno.DataClasses.Dispo.ts_DataProduction production, Dictionary<ts_DataProduction, List<ProductionRoleContract>> uncastedProductionFees, ref List<ProductionBudget> prodBudgetList)
        {
            if (!uncastedProductionFees.TryGetValue(production, out var prodFees)) return;

            foreach (var nnGroup in prodFees.GroupBy(n => n.Role.IsProductionTeam))
            {
                var prodBudget = prodBudgetList.FirstOrDefault(n => n.IsCreationCostsRow == nnGroup.Key);
                if (prodBudget == null)
                {
                    prodBudget = new ProductionBudget(production) { IsCreationCostsRow = nnGroup.Key, Date = Period.End };
                    prodBudgetList.Add(prodBudget);
                }

                foreach (var productionRoleContract in nnGroup)
                {
                    // Contracts without a pay type are kept; those with a pay type other than per
                    // production per producer are skipped.
                    if (productionRoleContract.PerformancePayType != null &&
                        productionRoleContract.PerformancePayType.Value != ts_DataContractEngagement.eVAbrechnung.PerProductionPerProducer)
                        continue; // Für die Workforces, sollen nur die LS, die dem Gast zugeordnet sind & Flat waren, erscheinen.

                    // The fee item is added only for a positive total fee.
                    if (productionRoleContract.PerformanceTotalFee > 0)
                        prodBudget.UncastedFeeItems.Add(new NotCastedFeeItem(productionRoleContract.Role)
                        {
                            Fee = productionRoleContract.PerformanceTotalFee,
                            CostCenter = productionRoleContract.PersContract?.EffectiveCostCenter,
                            AgencyCosts = productionRoleContract.AgencyFee,
                            SocialCosts = productionRoleContract.DuesValue,
                            CostType = Jalbeno.DataClasses.Personal.MaturityCostType.ProductionHonorary
                        });
                    // Travel is the sum of four parts. For example, flat travel 100, performance
                    // travel 50, flat overnight 0 and performance overnight 30 give one item with
                    // Fee 180. It carries the same agency and social costs as the fee item.
                    if (productionRoleContract.TravelCostsFlat + productionRoleContract.TravelCostsPerformanceTotal +
                        productionRoleContract.OvernightCostsFlat + productionRoleContract.OvernightCostsPerformanceTotal > 0)
                        prodBudget.UncastedFeeItems.Add(new NotCastedFeeItem(productionRoleContract.Role)
                        {
                            CostType = Jalbeno.DataClasses.Personal.MaturityCostType.ProductionTravelCost,
                            Fee = productionRoleContract.TravelCostsFlat + productionRoleContract.TravelCostsPerformanceTotal +
                                  productionRoleContract.OvernightCostsFlat + productionRoleContract.OvernightCostsPerformanceTotal,
                            CostCenter = productionRoleContract.PersContract?.EffectiveCostCenter,
                            AgencyCosts = productionRoleContract.AgencyFee,
                            SocialCosts = productionRoleContract.DuesValue
                        });
                }
            }
        }

        /// <summary>
        /// Builds the two placeholder-role fee sets: fees per performance and lump sums per
        /// production, both derived from production role contracts.
        /// </summary>
        private (Dictionary<ts_DataActivity, List<NotCastedFeeItem>> uncastedFees, Dictionary<ts_DataProduction, List<ProductionRoleContract>> prodConFees) GetUncastedFees(List<ts_DataProduction> productions,
                                                                                                                                                                             CastFeeManager manager)
        {
            Dictionary<ts_DataProduction, List<ProductionRoleContract>> uncastedProductionFees;
            Dictionary<ts_DataActivity, List<NotCastedFeeItem>> uncastedPerformanceFees = null;
            // Collects the role contracts from every overlapping season into one list.
            IList<ProductionRoleContract> productionFees = new List<ProductionRoleContract>();

            //Nicht zugeordnete Honorare (inklusive Honorare der nghosted Rollen anlegen)
            var contractEngagements = manager.Contracts
                                       .Where(n => n.OwnerGroup.Modul.EqualsAny(Jalbeno.DataClasses.ts_Module.Allgemein, Jalbeno.DataClasses.ts_Module.CatchTheTreasure))
                                       .SelectMany(n => n.ContractEngagements).ToList();

            // For each season the production list is widened by the manager's production-fee
            // productions (Distinct prevents repeats), and the cast info is loaded. Only contract
            // engagements from owner groups of the two listed modules are passed in.
            var seasons = Jalbeno.DataClasses.Dispo.ts_DataSeason_C.GetOverlappingSeasons(m_settings.Filter.Period).ToList();
            foreach (var season in seasons)
            {
                var prodFees = manager.GetProductionFees();
                productions = productions.Union(prodFees.Select(n => n.Production))
                                         .Distinct().ToList();
                productionFees.AddRange(BudgetReporthelper.LoadCastInfoForCalculatedGuestFee(season, productions, contractEngagements,
                                                                                            manager.GetCastFees(), manager.CompleteCast, manager.GetProductionFees(), null));
            }

            //Honorare zu Produktionsgagen und Produktionsstempel einbauen.
            uncastedPerformanceFees = productionFees.Where(n => n.PerformancePayType != null &&
                                                                n.PerformancePayType.Value != ts_DataContractEngagement.eVAbrechnung.PerProductionPerProducer)
                                                    .SelectMany(n => n.CastInfo).Where(n => n.FeeType.EqualsAny(DisplayedFeeType.ProductionStipend, DisplayedFeeType.ProductionSalary))
                                                    .GroupBy(n => n.Activity)
                                                    .ToDictionary(n => n.Key,
                                                                  n => n.Where(n1 => n1.CastFee != null).Select(n2 => new NotCastedFeeItem(n2.BasicCast.Role)
                                                                  {
                                                                      Fee = n2.CastFee.Sum(n => n.Fee),
                                                                      AgencyCosts = n2.CastFee.Sum(n => n.AgencyCosts),
                                                                      SocialCosts = n2.CastFee.Sum(n => n.SocialCosts),
                                                                      CostCenter = n2.Contract?.EffectiveCostCenter,
                                                                      CostType = Jalbeno.DataClasses.Personal.MaturityCostType.ProductionHonorary
                                                                  })
                                                                               .ToList());

            //Nicht zugeordnete Pauschalgagen je Produktionseinheit
            if (m_settings.Plan.PerformanceBudgetPlanSettings.WithProductionLumpSums)
                uncastedProductionFees = productionFees.Where(n => n.PerformancePayType != null &&
                                                                   n.PerformancePayType.Value == ts_DataContractEngagement.eVAbrechnung.PerProductionPerProducer &&
                                                                   (n.PerformanceFee != 0 || n.TravelCostsFlat != 0 || n.OvernightCostsFlat != 0))
                                                       .GroupBy(n => n.Role.Production).ToDictionary(n => n.Key, n => n.ToList());
            else uncastedProductionFees = new Dictionary<ts_DataProduction, List<ProductionRoleContract>>(0);

            // Per-performance fees come from contracts that have a pay type other than per
            // production per producer. Only cast info typed as production stipend or production
            // salary, and with a CastFee, is kept, with its fees summed per entry. Per-production
            // lump sums are kept only when the plan includes production lump sums and the fee,
            // flat travel or flat overnight cost is non-zero; otherwise an empty dictionary is
            // returned.
            return (uncastedPerformanceFees, uncastedProductionFees);
        }

        public string Area => Resources.PerformanceCostsIncomeRapport_Area;
        /// <summary>
        /// Set from outside; CreateFilter copies it into the filter, cost rows are limited to it
        /// and uncasted production rows are dated at its end.
        /// </summary>
        public Zeitraum Period { get; set; }
        public bool AllowFreePeriodSelection => true;
        /// <summary>
        /// Always returns null and ignores any value assigned.
        /// </summary>
        public IList<ts_DataOwnerGroup> OwnerGroups
        {
            get => null;
            set { }
        }
        /// <summary>
        /// Does nothing when the season changes.
        /// </summary>
        public void OnSeasonChanged(ts_DataSeason season)
        {
        }
        /// <summary>
        /// A new empty module array on each read.
        /// </summary>
        public IList<Jalbeno.DataClasses.ts_Module> Module => new Jalbeno.DataClasses.ts_Module[0];
        public ts_DataPermission.ts_PermissionArea? PermissionArea => ts_DataPermission.ts_PermissionArea.Produktion;
        /// <summary>
        /// Always null.
        /// </summary>
        public IList<Tuple<Zeitraum, string, ts_DataSeason>> GetPeriod() => null;
    }
}
