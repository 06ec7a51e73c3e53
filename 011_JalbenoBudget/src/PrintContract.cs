/*
 * Builds a printable fee report for artistic contracts over a chosen period. CreateFilter copies
 * the filter choices from the settings view into fields. CreateDocument then uses those fields to
 * configure a CastFeeManager, collect cast, production and optional monthly fee items, and
 * optionally load per-role guest-fee data. With PlainList set, it renders one landscape table with
 * a row per fee item and a totals row. Otherwise it renders a two-column layout with one small
 * table per contract and role, a guest table and a grand-totals table. Per-contract amounts flow
 * through a PrintContractSumModel into a shared PrintContractTotalSumModel, which the totals table
 * reads last, so CreateFilter must run before CreateDocument.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Budget.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Forms;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Interfaces;
using Jalbeno.Dispo.Cast;
using Jalbeno.Dispo.Productions.Models;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.TimeAccountSettings;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Budget {
    /// <summary>
    /// Supplies both the document body and the report metadata members (area, modules, permission
    /// area, period handling) declared by ITSDocumentArtisticReport.
    /// </summary>
    public class PrintContract : TSDocumentReportBase, ITSDocumentArtisticReport
    {
        /// <summary>
        /// Taken from Period in CreateFilter; it drives the manager's date range, the season
        /// lookup, the VAT date and the header text.
        /// </summary>
        private Zeitraum m_period;
        private IEnumerable<ts_DataContractApprovalStatus> m_statusTyp;
        private const string NumberFormat = "C";
        private IEnumerable<ts_DataContractType> m_contractType;
        private PrintContractSettings m_printContractSettings;
        private IList<ts_DataProduction> m_productions;
        private IList<ts_DataGenre> m_genres;
        private IEnumerable<ts_DataRoleType> m_actorTeam;
        /// <summary>
        /// Created once in the constructor and returned by SettingsControl, so the same view
        /// instance keeps the user's choices between runs.
        /// </summary>
        private readonly ContractBudgetReportSettingsView m_control;
        private IList<ts_DataCastStatus> m_castStatus;
        /// <summary>
        /// Kept as a set built from the view's cost centers, or left null when the view returns
        /// null; it is passed to the manager unchanged.
        /// </summary>
        private HashSet<ts_DataCostCenter> m_costCenter;
        private IList<ts_DataPersContractDateStatus> m_castContractDateStatus;

        private string m_caption;

        /// <summary>
        /// Column indexes of the flat table. The fourteen values 0 to 13 match the fourteen columns
        /// created in CreateFlatDataTable.
        /// </summary>
        private const int NAME = 0;
        private const int PERSONALNO = 1;
        private const int COSTCENTERNO = 2;
        private const int TITLE = 3;
        private const int COSTUNITNO = 4;
        private const int ROLE = 5;
        private const int DATE = 6;
        private const int TIME = 7;
        private const int ACCOUNT = 8;
        private const int VALUE = 9;
        private const int AGENCY = 10;
        private const int TAX = 11;
        private const int COSTS = 12;
        private const int SUM = 13;

        /// <summary>
        /// Owner groups come from the current user's groups that have a Module permission area and
        /// whose module is flagged in ArtisticSoloistModules.
        /// </summary>
        public PrintContract() {
            m_control = new ContractBudgetReportSettingsView();
            OwnerGroups = ts_evt.Security.User.UserGroups.Where(n => n.PermissionArea == ts_DataPermission.ts_PermissionArea.Module && Jalbeno.DataClasses.Module.ArtisticSoloistModules.IsFlaggedWith(n.OwnerGroup.Modul)).Select(n => n.OwnerGroup).ToList();
        }

        /// <summary>
        /// The view saves and refreshes its settings first, so every property read afterwards
        /// reflects the current input. The null-conditional ToList calls keep a null selection as
        /// null rather than an empty list.
        /// </summary>
        public override bool CreateFilter(out string msg) {
            m_control.SaveSettings();
            m_control.UpdateExecutionSettings();
            m_productions = m_control.Productions?.ToList();
            m_genres = m_control.Genres?.ToList();
            m_printContractSettings = m_control.Settings;
            m_period = Period;
            m_contractType = m_control.ContractTypes;
            m_statusTyp = m_control.StatusTyps;
            m_actorTeam = m_control.RoleTypes;
            m_castStatus = m_control.CastStatus;
            m_caption = m_control.GetFilterCaption();
            m_costCenter = m_control.CostCenters == null ? null : new HashSet<ts_DataCostCenter>(m_control.CostCenters);
            m_castContractDateStatus = m_control.CastContractDateStatus;
            return base.CreateFilter(out msg);
        }

        /// <summary>
        /// Fee items are gathered before the document exists. The cast-fee list is needed twice:
        /// for the fee rows and again for the guest-fee information.
        /// </summary>
        protected override TsDocument CreateDocument() {
            var manager = GetManager();
            IEnumerable<IFeeItem> feeItems;
            IList<FeeCastItems> castFees;

            // In rehearsal-by-cast mode the manager loads rehearsals and skips calculated
            // rehearsal items. The raw cast fees are then merged month by month, as described
            // below.
            if (m_printContractSettings.RehearsalByCast) {
                castFees = new List<FeeCastItems>();
                manager.WithRehearsals = true;
                manager.AddCalculationIRehearsalItems = false;
                var castFeesTmp = manager.GetCastFees();

                // The key is true only for items whose activity is internal and that have at least
                // one cast. Those items are merged into one item per contract, role, calendar
                // month and account. For example, three internal rehearsals in one month for the
                // same contract, role and account with bonus values 100, 150 and 50 become one
                // item worth 300. All other items pass through unchanged.
                foreach (var pair in castFeesTmp.GroupBy(b => b.Activity != null && b.Activity.ActivityType.IsInternal && b.Casts.Count > 0)) {
                    if (pair.Key) {
                        castFees.AddRange(pair.GroupBy(n => Tuple.Create(n.Contract, n.Role, new YearMonth(n.Date), n.Account)).Select(n => GroupFeeCastItems(n.Key, n.ToList())));
                    } else {
                        castFees.AddRange(pair);
                    }
                }
            } else {
                castFees = manager.GetCastFees();
            }

            feeItems = GetFeeItems(castFees, manager);
            var document = InitializeDocument();

            CreateDocumentHeader(document);
            // Returns null unless calculated guest fees are requested; both table builders accept
            // null and then skip the guest part.
            var roleContracts = GetCastInformation(castFees, manager.GetProductionFees(), manager.CompleteCast, manager.ContractRole);

            if (m_printContractSettings.PlainList) {
                CreateFlatTable(document, feeItems, roleContracts);
            } else {
                CreateTable(document, feeItems, roleContracts);
            }

            return document;
        }

        /// <summary>
        /// The merged item covers the whole month from the YearMonth key. Its value is the sum of
        /// GetBonusValue over the group, and it carries every cast of every grouped item.
        /// </summary>
        private FeeCastItems GroupFeeCastItems(Tuple<ts_DataContract, ts_DataRole, YearMonth, ts_DataTimeAccount> group, IList<FeeCastItems> items) {
            return new FeeCastItems(group.Item1, group.Item2, group.Item3.GetZeitraum(false), items.Sum(n => n.GetBonusValue()), items.SelectMany(n => n.Casts).ToList(), group.Item4);
        }
        public override string Caption => Properties.Resources.PrintContract_Caption;

        /// <summary>
        /// Nullable filter lists are turned into hash sets only when present.
        /// AddCalculationIRehearsalItems starts as true and is switched off afterwards by
        /// CreateDocument in rehearsal-by-cast mode.
        /// </summary>
        private CastFeeManager GetManager() {
            var manager = new CastFeeManager(m_period, OwnerGroups) {
                ContractTypesFilter = m_contractType,
                AddCalculationIRehearsalItems = true,
                ActorTeamFilter = m_actorTeam == null ? null : new HashSet<ts_DataRoleType>(m_actorTeam),
                ContractStatusFilter = m_statusTyp,
                ProductionsFilter = m_productions,
                GenreFilter = m_genres,
                LoadCompleteCast = m_printContractSettings.WithCalculatedGuestFee,
                CastContractDateStatusFilter = m_castContractDateStatus == null ? null : new HashSet<ts_DataPersContractDateStatus>(m_castContractDateStatus),
                CastStatusFilter = m_castStatus == null ? null : new HashSet<ts_DataCastStatus>(m_castStatus),
                AddCalculationItems = m_printContractSettings.WithCalculationSalaries,
                WithTravelStepCosts = m_printContractSettings.WithTravelStepCosts,
                CostCenterFilter = m_costCenter
            };

            // When charges are requested, the manager's maturity cost type filter is set to null.
            // The same setting later decides whether flat-rate solo rows are kept in AddCastFeeRow
            // and whether charges appear in the guest table.
            if (m_printContractSettings.WithChages) {
                manager.MaturityCostTypeFilter = null;
            }

            return manager;
        }

        /// <summary>
        /// Yields null when guest fees are not requested or when no season overlaps the period.
        /// Without a production filter, every production of the first overlapping season is loaded,
        /// with roles restricted to the owner groups.
        /// </summary>
        [CanBeNull]
        private List<ProductionRoleContract> GetCastInformation(IList<FeeCastItems> castFees, IList<FeeProductionItems> flatfee, IList<ts_DataCast> cast, IList<ts_DataContractEngagement> roleContracts) {
            if (m_printContractSettings.WithCalculatedGuestFee) {
                var season = ts_DataSeason_C.GetFirstOverlappingSeasons(m_period);
                if (season == null) {
                    return null;
                }
                IList<ts_DataProduction> productions = m_productions;
                if (productions == null) {
                    var seasonProductions = new ts_DataProduction_C(ts_evt.aktConnection, new ProductionFilter { Season = season });
                    seasonProductions.LoadRoles(OwnerGroups);
                    productions = seasonProductions;
                }
                var productionRoleContracts = BudgetReporthelper.LoadCastInfoForCalculatedGuestFee(season, productions, roleContracts, castFees, cast, flatfee, m_actorTeam);
                return productionRoleContracts;
            }
            return null;
        }

        /// <summary>
        /// Union drops items that compare equal, so an item present in more than one source is
        /// listed once. The sequence is deferred and is enumerated by the table builders; monthly
        /// fees are included only when WithMonthlyFee is set.
        /// </summary>
        private IEnumerable<IFeeItem> GetFeeItems(IEnumerable<FeeCastItems> castFees, CastFeeManager manager) {

            IEnumerable<IFeeItem> feeItems = castFees.Select(n => n).Union(manager.GetProductionFees());
            if (m_printContractSettings.WithMonthlyFee) {
                feeItems = feeItems.Union(manager.GetMonthlyFees(true));
            }

            return feeItems;

        }
        /// <summary>
        /// Every total starts at zero. The VAT rate is looked up for the period start only when
        /// agency sales tax is shown; otherwise the rate stays 0, so any VAT computed from it is
        /// zero.
        /// </summary>
        private PrintContractTotalSumModel PrepareDocumentData() {
            var totalModel = new PrintContractTotalSumModel {
                GuestNNSum = 0,
                SalesTaxValue = 0,
                FeeSumPerformance = 0,
                FeeSumRehearsal = 0,
                AgencySum = 0,
                SocialCostsSum = 0,
                ChargesSum = 0,
                SalesTaxsum = 0
            };

            if (m_printContractSettings.WithAgencySalesTax) {
                totalModel.SalesTaxValue = Dependency.Resolve<ITaxService>().GetTaxValue(ts_DataTaxes.TaxType.VAT, m_period.Start);
            }

            return totalModel;
        }

        /// <summary>
        /// Rows are sorted by person name, then role, then date. Data starts in row 1 below the
        /// header, and the table is created with one spare row beyond the data so that a row is
        /// always free for the totals.
        /// </summary>
        private void CreateFlatTable(TsDocument document, IEnumerable<IFeeItem> feeItems, List<ProductionRoleContract> infos) {
            var sorted = feeItems.OrderBy(n => n.Contract.PersonName).ThenBy(n => n.Role).ThenBy(n => n.Date).ToList();
            var table = CreateFlatDataTable(document, sorted.Count);
            var row = 1;
            double totalSum = 0;
            double totalSumAgency = 0;
            double totalSumCosts = 0;
            double totalSumTax = 0;

            foreach (var item in sorted) {
                // The "SF" format string is handed to the person's ToString as it stands.
                table.Rows[row].Cells[NAME].Text = item.Contract.Person.ToString("SF");
                table.Rows[row].Cells[PERSONALNO].Text = item.Contract.Person.PersonnelNo;
                table.Rows[row].Cells[COSTCENTERNO].Text = item.Contract.EffectiveCostCenter?.Number;
                table.Rows[row].Cells[TITLE].Text = item.Role?.Production?.Title;
                table.Rows[row].Cells[COSTUNITNO].Text = item.CostUnit?.Number;
                table.Rows[row].Cells[ROLE].Text = item?.Role?.ShortName;
                table.Rows[row].Cells[DATE].Value = item.Period.Start;
                // The time is shown only when the start is not exactly midnight. A start at 00:00
                // leaves the cell empty, because the date column already holds the day.
                table.Rows[row].Cells[TIME].Value = item.Period.Start.Hour != 0 || item.Period.Start.Minute != 0 ? item.Period.Start.ToShortTimeString() : string.Empty;
                table.Rows[row].Cells[ACCOUNT].Text = item.Account.Name;
                totalSum += item.Fee;
                table.Rows[row].Cells[VALUE].Value = item.Fee;
                var rowSum = item.Fee;

                // Each optional amount goes into its own cell, the row sum and the matching
                // running total only when its setting is on. The row sum therefore matches the
                // visible columns.
                if (m_printContractSettings.WithAgency) {
                    totalSumAgency += item.AgencyCosts;
                    rowSum += item.AgencyCosts;
                    table.Rows[row].Cells[AGENCY].Value = item.AgencyCosts;
                }

                // The fee sales tax is remembered here so that agency sales tax can be shown in
                // the same TAX cell as a combined figure. For example, a fee tax of 19 plus an
                // agency tax of 3.8 shows 22.8, and both amounts are added to the row sum.
                var salsTax = 0.0;
                if (m_printContractSettings.WithFeeSalesTax) {
                    totalSumTax += item.SalesTaxValue;
                    rowSum += item.SalesTaxValue;
                    salsTax = item.SalesTaxValue;
                    table.Rows[row].Cells[TAX].Value = item.SalesTaxValue;
                }

                if (m_printContractSettings.WithAgency && m_printContractSettings.WithAgencySalesTax && item.AgencySalesTaxValue > 0) {
                    var taxValue = item.AgencySalesTaxValue;
                    totalSumTax += taxValue;
                    rowSum += taxValue;
                    table.Rows[row].Cells[TAX].Value = salsTax + taxValue;
                }

                if (m_printContractSettings.WithSocialCost) {
                    totalSumCosts += item.SocialCosts;
                    rowSum += item.SocialCosts;
                    table.Rows[row].Cells[COSTS].Value = item.SocialCosts;
                }

                table.Rows[row].Cells[SUM].Value = rowSum;
                row++;
            }

            // Only entries flagged UseRoleFee produce "NN" rows, with three cases. A positive
            // performance total with no pay type or a flat-rate pay type gives one row. A positive
            // performance total with another pay type gives one row per cast entry. Otherwise a
            // positive rehearsal fee gives one row.
            if (infos != null) {
                foreach (var entry in infos.Where(n => n.UseRoleFee)) {
                    if (entry.PerformanceTotalFee > 0) {
                        if (!entry.PerformancePayType.HasValue || entry.PerformancePayType.Value == ts_DataContractEngagement.eVAbrechnung.Pauschal) {
                            // AddNewRow appends at the end while the current row index points at
                            // the spare row. One free row therefore remains for the totals.
                            // Example: three fee items give five rows with the index at 4; one
                            // guest row adds row 5, fills row 4, and the totals land in row 5.
                            table.AddNewRow();
                            table.Rows[row].Cells[NAME].Text = "NN";
                            table.Rows[row].Cells[TITLE].Text = entry.Role?.Production?.Title;
                            table.Rows[row].Cells[ROLE].Text = entry?.Role?.ShortName;
                            table.Rows[row].Cells[VALUE].Value = entry.PerformanceTotalFee;
                            table.Rows[row].Cells[ACCOUNT].Text = "Vst-Honorar-Pauschal";

                            totalSum += entry.PerformanceTotalFee;
                            double feeTotalSum = entry.PerformanceTotalFee;
                            if (m_printContractSettings.WithAgency && entry.AgencyPercent > 0) {
                                // Agency and dues amounts are percentages of the fee, rounded to
                                // two decimals with midpoints away from zero. For example, 1500 ×
                                // 12.5 / 100 gives 187.5, and 333.33 × 7 / 100 gives 23.3331,
                                // which rounds to 23.33.
                                var value = Math.Round(entry.PerformanceTotalFee * entry.AgencyPercent / 100, 2, MidpointRounding.AwayFromZero);
                                totalSumAgency += value;
                                feeTotalSum += value;
                                table.Rows[row].Cells[AGENCY].Value = value;
                            }

                            if (m_printContractSettings.WithSocialCost && entry.DuesPercent > 0) {
                                var value = Math.Round(entry.PerformanceTotalFee * entry.DuesPercent / 100, 2, MidpointRounding.AwayFromZero);
                                totalSumCosts += value;
                                feeTotalSum += value;
                                table.Rows[row].Cells[COSTS].Value = value;
                            }

                            table.Rows[row].Cells[SUM].Value = feeTotalSum;
                            row++;
                        } else {
                            // Each cast entry gets its own row, with the activity's date, start
                            // time and cost unit and the per-performance fee. Agency and dues are
                            // computed per row.
                            foreach (var content in entry.CastInfo) {
                                table.AddNewRow();
                                table.Rows[row].Cells[NAME].Text = "NN";
                                table.Rows[row].Cells[TITLE].Text = entry.Role?.Production?.Title;
                                table.Rows[row].Cells[ROLE].Text = entry?.Role?.ShortName;
                                table.Rows[row].Cells[DATE].Value = content.Activity.Date;
                                table.Rows[row].Cells[TIME].Value = content.Activity.Start.ToShortTimeString();
                                table.Rows[row].Cells[COSTUNITNO].Text = content.Activity.CostUnit?.Number;
                                table.Rows[row].Cells[VALUE].Value = entry.PerformanceFee;
                                table.Rows[row].Cells[ACCOUNT].Text = "Vst-Honorar";
                                totalSum += entry.PerformanceFee;
                                
                                double feeTotalSum = entry.PerformanceFee;
                                if (m_printContractSettings.WithAgency && entry.AgencyPercent > 0) {
                                    var value = Math.Round(entry.PerformanceFee * entry.AgencyPercent / 100, 2, MidpointRounding.AwayFromZero);
                                    totalSumAgency += value;
                                    feeTotalSum += value;
                                    table.Rows[row].Cells[AGENCY].Value = value;
                                }

                                if (m_printContractSettings.WithSocialCost && entry.DuesPercent > 0) {
                                    var value = Math.Round(entry.PerformanceFee * entry.DuesPercent / 100, 2, MidpointRounding.AwayFromZero);
                                    totalSumCosts += value;
                                    feeTotalSum += value;
                                    table.Rows[row].Cells[COSTS].Value = value;
                                }

                                table.Rows[row].Cells[SUM].Value = feeTotalSum;

                                row++;
                            }
                        }
                    } else if (entry.RehearsalFee > 0) {
                        table.AddNewRow();
                        table.Rows[row].Cells[NAME].Text = "NN";
                        table.Rows[row].Cells[TITLE].Text = entry.Role?.Production?.Title;
                        table.Rows[row].Cells[ROLE].Text = entry?.Role?.ShortName;
                        table.Rows[row].Cells[VALUE].Value = entry.RehearsalFee;
                        table.Rows[row].Cells[ACCOUNT].Text = "Proben-Honorar";
                        totalSum += entry.RehearsalFee;

                        double feeTotalSum = entry.RehearsalFee;
                        if (m_printContractSettings.WithAgency && entry.AgencyPercent > 0) {
                            var value = Math.Round(entry.RehearsalFee * entry.AgencyPercent / 100, 2, MidpointRounding.AwayFromZero);
                            totalSumAgency += value;
                            feeTotalSum += value;
                            table.Rows[row].Cells[AGENCY].Value = value;
                        }

                        if (m_printContractSettings.WithSocialCost && entry.DuesPercent > 0) {
                            var value = Math.Round(entry.RehearsalFee * entry.DuesPercent / 100, 2, MidpointRounding.AwayFromZero);
                            totalSumCosts += value;
                            feeTotalSum += value;
                            table.Rows[row].Cells[COSTS].Value = value;
                        }

                        table.Rows[row].Cells[SUM].Value = feeTotalSum;

                        row++;
                    }
                }
            }
            
            // The totals row is the row left after the last data or guest row. Its sum cell adds
            // fee, agency and social cost totals. These cells use whole-number format, overriding
            // the two-decimal format of their columns for this row only.
            table.Rows[row].Cells[VALUE].Value = totalSum;
            table.Rows[row].Cells[AGENCY].Value = totalSumAgency;
            table.Rows[row].Cells[COSTS].Value = totalSumCosts;
            table.Rows[row].Cells[SUM].Value = totalSum + totalSumAgency + totalSumCosts;
            table.Rows[row].Cells[VALUE].FormatString = "N0";
            table.Rows[row].Cells[AGENCY].FormatString = "N0";
            table.Rows[row].Cells[COSTS].FormatString = "N0";
            table.Rows[row].Cells[SUM].FormatString = "N0";
            document.Elements.Add(table);
        }

        /// <summary>
        /// The table has fourteen columns and one header row, the data rows and one row for totals.
        /// Optional columns are narrowed to 0.1 instead of being removed, so the fixed column
        /// indexes stay valid whatever the settings.
        /// </summary>
        private TableElement CreateFlatDataTable(TsDocument document, int dataRows) {
            var table = new TableElement(document, 14, dataRows + 2);
            table.Format.Font = new Font(table.Format.Font.FontFamily, 8);

            table.Cols[0].ColWidth = 42;
            table.Rows[0].Cells[0].Text = Properties.Resources.PrintContract_ColumnPersonName;

            table.Cols[1].ColWidth = 13;
            table.Rows[0].Cells[1].Text = Properties.Resources.PrintContract_ColumnPersonalNo;

            table.Cols[2].ColWidth = 18;
            table.Rows[0].Cells[2].Text = Properties.Resources.PrintContract_ColumnCostCenter;

            table.Cols[3].ColWidth = 30;
            table.Rows[0].Cells[3].Text = Properties.Resources.PrintContract_ColumnProductionTitle;

            table.Cols[4].ColWidth = 20;
            table.Rows[0].Cells[4].Text = Properties.Resources.PrintContract_ColumnCostunit;

            table.Cols[5].ColWidth = 35;
            table.Rows[0].Cells[5].Text = Properties.Resources.PrintContract_ColumnShortName;

            table.Cols[6].ColWidth = 17;
            // "d" and "t" are the standard short date and short time formats, applied to the whole
            // column.
            table.Cols[6].FormatString = "d";
            table.Rows[0].Cells[6].Text = Properties.Resources.PrintContract_ColumnDate;

            table.Cols[7].ColWidth = 11;
            table.Cols[7].FormatString = "t";
            table.Rows[0].Cells[7].Text = Properties.Resources.PrintContract_ColumnStartTime;

            table.Cols[8].ColWidth = 22;
            table.Rows[0].Cells[8].Text = Properties.Resources.PrintContract_ColumnAccountName;

            table.Cols[9].ColWidth = 14;
            table.Cols[9].FormatString = "N2";
            table.Rows[0].Cells[9].Text = Properties.Resources.PrintContract_ColumnValue.AddWithSpace(ts_evt.CurrencySymbol);

            if (m_printContractSettings.WithAgency) {
                table.Cols[AGENCY].ColWidth = 14;
                table.Cols[AGENCY].FormatString = "N2";
                table.Rows[0].Cells[AGENCY].Text = Properties.Resources.PrintContract_ColumnAgencyCosts.AddWithSpace(ts_evt.CurrencySymbol);
            } else {
                table.Cols[AGENCY].ColWidth = 0.1;
            }

            // One tax column serves both fee sales tax and agency sales tax, so it is shown when
            // either setting is on.
            if (m_printContractSettings.WithAgencySalesTax || m_printContractSettings.WithFeeSalesTax) {
                table.Cols[TAX].ColWidth = 14;
                table.Cols[TAX].FormatString = "N2";
                table.Rows[0].Cells[TAX].Text = Properties.Resources.PrintContract_ColumnSalsTax.AddWithSpace(ts_evt.CurrencySymbol);
            } else {
                table.Cols[TAX].ColWidth = 0.1;
            }


            if (m_printContractSettings.WithSocialCost) {
                table.Cols[COSTS].ColWidth = 14;
                table.Cols[COSTS].FormatString = "N2";
                table.Rows[0].Cells[COSTS].Text = Properties.Resources.PrintContract_SocialCosts.AddWithSpace(ts_evt.CurrencySymbol);
            } else {
                table.Cols[COSTS].ColWidth = 0.1;
            }

            table.Cols[SUM].ColWidth = 14;
            table.Cols[SUM].FormatString = "N2";
            table.Rows[0].Cells[SUM].Text = Properties.Resources.PrintContract_ColumnSum.AddWithSpace(ts_evt.CurrencySymbol);

            // Borders apply to every cell; only the header row is then made bold.
            table.Format.Border.SetForAll(TsBorder.TsBorderStyle.single, Color.Black, 0.1);
            table.Rows[0].Format.Font = new Font(table.Rows[0].Format.Font, FontStyle.Bold);
            return table;
        }

        /// <summary>
        /// Fee items are grouped by contract and role, ordered by person name, and each group gets
        /// its own small table. Per-contract amounts collect in a fresh PrintContractSumModel and
        /// are added to the shared totals model at the end of each group.
        /// </summary>
        private void CreateTable(TsDocument document, IEnumerable<IFeeItem> feeItems, List<ProductionRoleContract> uncasteGuestFee) {
            PrintContractTotalSumModel totalModel = PrepareDocumentData();

            foreach (var contractRole in feeItems.GroupBy(n => Tuple.Create(n.Contract, n.Role)).OrderBy(n => n.Key.Item1.PersonName)) {
                var sumModel = new PrintContractSumModel();

                double socialCostsProContract = 0;
                if (m_printContractSettings.WithSocialCost) {
                    // The contract type's dues value is used both as a condition for the
                    // social-cost row and as the figure in that row's label.
                    socialCostsProContract = contractRole.Key.Item1.ContractType.Dues;
                }
                if (contractRole.Key.Item1 != null && contractRole.Key.Item1.ContractDetail != null && m_printContractSettings.WithAgency) {
                    sumModel.AgencyPercent = contractRole.Key.Item1.ContractDetail.AgencyPercentThaeater;
                }

                var table = GetNewTable(document);
                CreateTableHeader(table, contractRole.Key);
                // Within a contract, accounts are ordered by their maturity cost type, so
                // rehearsal, performance and flat-rate lines appear in a fixed order.
                foreach (var grouppedByAccount in contractRole.GroupBy(n => n.Account).OrderBy(n => ts_DataContractDateMaturity.MaturityCostTypeOrderConverter(n.Key))) {
                    // Only fee-formula accounts carry a maturity cost type in their settings.
                    // Other accounts get the enum's default value.
                    var maturityCostType = grouppedByAccount.Key.Formula == ts_DataTimeAccount.FeeFormula ? ((FeeAndSalarySettings)grouppedByAccount.Key.Settings).MaturityCostType : default(MaturityCostType);

                    foreach (var castFee in grouppedByAccount) {
                        AddCastFeeRow(table, maturityCostType, contractRole.Key, castFee, sumModel, totalModel);
                    }

                    // Add Border after last activity row.
                    var lastActivityRow = table.Rows[table.Rows.Count - 1];
                    // The cell formats are cloned before the bottom border is set, so the border
                    // is set on a copy that belongs to this cell only.
                    lastActivityRow.Cells[0].Format = (TsFormat)lastActivityRow.Cells[0].Format.Clone();
                    lastActivityRow.Cells[0].Format.Border.Bottom.BorderStyle = TsBorder.TsBorderStyle.single;
                    lastActivityRow.Cells[0].Format.Border.Bottom.Width = 0.2;
                    lastActivityRow.Cells[1].Format = (TsFormat)lastActivityRow.Cells[1].Format.Clone(); ;
                    lastActivityRow.Cells[1].Format.Border.Bottom.BorderStyle = TsBorder.TsBorderStyle.single;
                    lastActivityRow.Cells[1].Format.Border.Bottom.Width = 0.2;

                    // The performance count in the model is not reset between accounts, so this
                    // row shows the contract's running count so far.
                    AddFeeCostTypeRow(table, maturityCostType, sumModel);
                }

                // Summary rows appear only when there is something to show: sales tax when
                // positive, and agency and social cost rows only when the contract has rehearsal
                // or performance fees.
                if (sumModel.SalesTaxProContract > 0) {
                    AddSalesTaxSum(table, sumModel, totalModel);
                }

                if (sumModel.AgencyPercent > 0 && sumModel.FeeProContractPerformance + sumModel.ProContractRehearsalFee > 0) {
                    AddAgencyRow(table, sumModel, totalModel);
                }

                // Social costs are left out for contracts flagged with foreigner tax.
                if (!sumModel.ForeignerTax && socialCostsProContract > 0 && sumModel.ProContractRehearsalFee + sumModel.FeeProContractPerformance > 0) {
                    AddSocialCostRow(table, socialCostsProContract, sumModel, totalModel);
                }

                // A single unsplittable row group over the whole table keeps each contract block
                // together.
                table.RowGroups.Add(new TableElement.RowGroup { CanSplit = false, StartIndex = 0, Length = table.Rows.Count });
                document.Elements.Add(table);
                document.Elements.Add(new TextElement(document));
                // Sales tax and charges are not added here: AddSalesTaxSum adds sales tax to the
                // totals, and AddCastFeeRow adds charges directly to the totals model.
                totalModel.FeeSumPerformance += sumModel.FeeProContractPerformance;
                totalModel.FeeSumRehearsal += sumModel.ProContractRehearsalFee;
                totalModel.SocialCostsSum += sumModel.SocialCosts;
                totalModel.AgencySum += sumModel.AgencyCosts;
            }

            // The guest total is kept apart so the totals table can show it as a separate grand
            // total on top of the contract sum.
            if (uncasteGuestFee != null) {
                totalModel.GuestNNSum = CreateGuestNnTable(document, uncasteGuestFee);
            }

            AddTotalsSumTable(document, totalModel);
        }

        /// <summary>
        /// The final sum adds performance and rehearsal fees, agency costs, charges, social costs
        /// and sales tax. When agency VAT is shown, that VAT is added too. Example: 1000 + 200 +
        /// 120 agency + 0 charges + 50 social costs + 0 sales tax, plus 19 % of 120 (22.8), gives
        /// 1392.8.
        /// </summary>
        private void AddTotalsSumTable(TsDocument document, PrintContractTotalSumModel totalModel) {
            var table = GetNewTable(document);
            var row = table.AddNewRow();
            row.Cells[0].Text = Properties.Resources.PrintContract_Phrase_PerformanceFee;
            row.Cells[1].SetNumericValue(totalModel.FeeSumPerformance, NumberFormat);

            row = table.AddNewRow();
            row.Cells[0].Text = Properties.Resources.PrintContract_Phrase_RehearsalFee2;
            row.Cells[1].SetNumericValue(totalModel.FeeSumRehearsal, NumberFormat);

            if (totalModel.SalesTaxsum > 0) {
                row = table.AddNewRow();
                row.Cells[0].Text = Properties.Resources.PrintContract_SalesTax;
                row.Cells[1].SetNumericValue(totalModel.SalesTaxsum, NumberFormat);
            }

            if (m_printContractSettings.WithAgency) {
                row = table.AddNewRow();
                row.Cells[0].Text = Properties.Resources.PrintContract_Phrase_AgencyCostsSum;
                row.Cells[1].SetNumericValue(totalModel.AgencySum, NumberFormat);

                if (m_printContractSettings.WithAgencySalesTax) {
                    row = table.AddNewRow();
                    row.Cells[0].Text = string.Format(Properties.Resources.PrintContract_Phrase_VAT, totalModel.SalesTaxValue);
                    row.Cells[1].SetNumericValue(totalModel.AgencySum * totalModel.SalesTaxValue / 100, NumberFormat);
                }
            }

            if (m_printContractSettings.WithChages) {
                row = table.AddNewRow();
                row.Cells[0].Text = Properties.Resources.PrintContract_Phrase_ChargesSum;
                row.Cells[1].SetNumericValue(totalModel.ChargesSum, NumberFormat);
            }

            if (m_printContractSettings.WithSocialCost) {
                row = table.AddNewRow();
                row.Cells[0].Text = Properties.Resources.PrintContract_Phrase_SocialCostsSum;
                row.Cells[1].SetNumericValue(totalModel.SocialCostsSum, NumberFormat);
            }

            row = table.AddNewRow();
            row.Cells[0].Text = Properties.Resources.PrintContract_Phrase_FinalSum;

            double endSum = totalModel.FeeSumPerformance + totalModel.FeeSumRehearsal + totalModel.AgencySum + totalModel.ChargesSum + totalModel.SocialCostsSum + totalModel.SalesTaxsum;
            if (m_printContractSettings.WithAgencySalesTax) {
                endSum += totalModel.AgencySum * totalModel.SalesTaxValue / 100;
            }

            row.Cells[1].SetNumericValue(endSum, NumberFormat);

            // When guest fees exist, a blank row is added first, then a row showing the contract
            // sum plus the guest sum.
            if (totalModel.GuestNNSum != 0) {
                table.AddNewRow();
                row = table.AddNewRow();
                row.Cells[0].Text = Properties.Resources.PrintContract_AddTotalsSumTable_GuestNNSum;
                row.Cells[1].SetNumericValue(endSum + totalModel.GuestNNSum, NumberFormat);
            }

            document.Elements.Add(new TextElement(document));
            table.RowGroups.Add(new TableElement.RowGroup { CanSplit = false, StartIndex = 0, Length = table.Rows.Count });
            document.Elements.Add(table);
        }

        /// <summary>
        /// The label shows the contract type's dues value. The amount is the sum of per-item social
        /// costs collected in AddCastFeeRow, not a value derived from that figure.
        /// </summary>
        private static void AddSocialCostRow(TableElement table, double socialCostsProContract, PrintContractSumModel sumModel, PrintContractTotalSumModel totalModel) {
            var row = table.AddNewRow();

            row.Cells[0].Text = string.Format(Properties.Resources.PrintContract_Phrase_SocialCosts, socialCostsProContract);
            row.Cells[1].SetNumericValue(sumModel.SocialCosts, NumberFormat);
        }

        /// <summary>
        /// Agency VAT is computed from the contract's agency costs and the rate fixed in
        /// PrepareDocumentData. For example, 120 at 19 gives 22.8. It is shown on its own row below
        /// the agency row.
        /// </summary>
        private void AddAgencyRow(TableElement table, PrintContractSumModel sumModel, PrintContractTotalSumModel totalModel) {
            var row = table.AddNewRow();
            row.Cells[0].Text = string.Format(Properties.Resources.PrintContract_Phrase_AgencyCosts, sumModel.AgencyPercent);
            row.Cells[1].SetNumericValue(sumModel.AgencyCosts, NumberFormat);
            if (m_printContractSettings.WithAgencySalesTax) {
                row = table.AddNewRow();
                row.Cells[0].Text = string.Format(Properties.Resources.PrintContract_Phrase_VAT, totalModel.SalesTaxValue);
                row.Cells[1].SetNumericValue(sumModel.AgencyCosts * totalModel.SalesTaxValue / 100, NumberFormat);
            }
        }

        /// <summary>
        /// This is the only place the total sales tax grows, so it must run once per contract,
        /// after all of that contract's fee rows.
        /// </summary>
        private void AddSalesTaxSum(TableElement table, PrintContractSumModel sumModel, PrintContractTotalSumModel totalModel) {
            var row = table.AddNewRow();
            row.Cells[0].Text = Properties.Resources.PrintContract_SalesTax;
            row.Cells[1].SetNumericValue(sumModel.SalesTaxProContract, NumberFormat);
            totalModel.SalesTaxsum += sumModel.SalesTaxProContract;
        }

        /// <summary>
        /// Only performance and hour accounts get a count row. Other cost types add nothing here.
        /// </summary>
        private void AddFeeCostTypeRow(TableElement table, MaturityCostType maturityCostType, PrintContractSumModel sumModel) {
            if (maturityCostType.EqualsAny(MaturityCostType.Performance, MaturityCostType.Hour)) {
                var row = table.AddNewRow();
                row.Cells[0].Text = Properties.Resources.PrintContract_Phrase_PerformanceCount;
                row.Cells[1].Text = sumModel.CountPerformancePerContract.ToString();
            }
        }

        /// <summary>
        /// Flat-rate solo items are skipped entirely unless charges are requested. The return comes
        /// before any row or sum is touched, so skipped items leave no trace.
        /// </summary>
        private void AddCastFeeRow(TableElement table, MaturityCostType maturityCostType, Tuple<ts_DataContract, ts_DataRole> contractRole, IFeeItem castFee, PrintContractSumModel sumModel, PrintContractTotalSumModel totalModel) {
            if (!m_printContractSettings.WithChages) {
                if (maturityCostType.EqualsAny(MaturityCostType.PauschaleSoloRehearsal, MaturityCostType.PauschaleSoloPerformance)) {
                    return;
                }
            }

            var row = table.AddNewRow();
            // The type check is exact, so only FeeCastItems itself, not a derived type, gets the
            // activity-based label. Such a row shows the date and the first cast's activity type.
            // Without a role, it also lists every cast's activity title joined by "/" in brackets,
            // and it counts as one performance.
            if (maturityCostType.EqualsAny(MaturityCostType.Performance, MaturityCostType.Hour) && castFee.GetType() == typeof(FeeCastItems)) {
                var special = (FeeCastItems)castFee;
                row.Cells[0].Text += castFee.Date.ToShortDateString().AddWithSpace(special.Casts.First().Activity.ActivityType.ShortName);
                if (contractRole.Item2 == null) {
                    row.Cells[0].Text = row.Cells[0].Text.AddWithBrackets(special.Casts.JoinToString("/", n => n.Activity.Title));
                }
                sumModel.CountPerformancePerContract++;
            } else {
                row.Cells[0].Text += castFee.Account.Name.AddWithBrackets(castFee.Date.ToShortDateString());
            }

            // Calculatory items are shown in italics, using cell 0's font as the base.
            if (castFee.IsCalculatory) {
                row.Cells[1].Format.Font = new Font(row.Cells[0].Format.Font, FontStyle.Italic);
            }
            row.Cells[1].SetNumericValue(castFee.Fee, NumberFormat);

            // Sales tax, social costs and agency costs collect in the per-contract model only when
            // their setting is on. The later summary rows and totals use these amounts.
            if (m_printContractSettings.WithFeeSalesTax) {
                sumModel.SalesTaxProContract += castFee.SalesTaxValue;
            }

            if (m_printContractSettings.WithSocialCost) {
                sumModel.SocialCosts += castFee.SocialCosts;
            }

            if (m_printContractSettings.WithAgency) {
                sumModel.AgencyCosts += castFee.AgencyCosts;
            }

            // Rehearsal fees and performance-like fees go to separate per-contract sums. Flat-rate
            // solo fees go straight into the report-wide charges total. Any other cost type throws
            // ArgumentOutOfRangeException.
            switch (maturityCostType) {
                case MaturityCostType.Rehearsal:
                    sumModel.ProContractRehearsalFee += castFee.Fee;
                    break;
                case MaturityCostType.Performance:
                case MaturityCostType.Hour:
                case MaturityCostType.Usage:
                case MaturityCostType.Mixed:
                case MaturityCostType.PauschaleEnsembleRehearsal:
                    sumModel.FeeProContractPerformance += castFee.Fee;
                    break;
                case MaturityCostType.PauschaleSoloRehearsal:
                case MaturityCostType.PauschaleSoloPerformance:
                    totalModel.ChargesSum += castFee.Fee;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The first row shows the person's name in bold across both columns. When the group has no
        /// role, the header stops there; otherwise a second row shows the production title with the
        /// role name in brackets, underlined.
        /// </summary>
        private void CreateTableHeader(TableElement table, Tuple<ts_DataContract, ts_DataRole> contractRole) {
            var row = table.AddNewRow();
            row.Cells[0].Text = contractRole.Item1.PersonName;
            row.Cells[0].Format.Font = new Font(row.Cells[0].Format.Font, FontStyle.Bold);
            row.Cells[0].ColSpan = 2;
            if (contractRole.Item2 == null) {
                return;
            }

            row = table.AddNewRow();
            row.Cells[0].Text = contractRole.Item2.Production.Title.AddWithBrackets(contractRole.Item2.Name);
            row.Cells[0].ColSpan = 2;
            row.Format.Border.Bottom.BorderStyle = TsBorder.TsBorderStyle.single;
            row.Format.Border.Bottom.Width = 0.2;
        }

        /// <summary>
        /// Each block table has two columns at font size 9: a label column of width 50 and an
        /// amount column of width 30.
        /// </summary>
        private TableElement GetNewTable(TsDocument document) {
            var table = new TableElement(document, 2);
            table.Format.Font = new Font(table.Format.Font.FontFamily, 9);
            table.Cols[0].ColWidth = 50;
            table.Cols[1].ColWidth = 30;
            return table;
        }

        /// <summary>
        /// The header line holds the caption and the period, with the filter description on a new
        /// line. An empty text element follows as spacing.
        /// </summary>
        private void CreateDocumentHeader(TsDocument document) {
            var header = new HeaderElement(document);
            header.Left.Add(new TextElement(document, Caption + ": " + m_period.ToString().AddLine(m_caption)) { Format = new TsFormat { Font = new Font(ts_evt.DefaultFontFamily, 12, FontStyle.Bold) } });

            header.Left.Add(new TextElement(document));
            document.Elements.Add(header);
        }

        /// <summary>
        /// The flat list is printed in landscape to fit fourteen columns. The grouped layout
        /// instead flows its small tables in two print columns.
        /// </summary>
        private TsDocument InitializeDocument() {
            var document = new TsDocument {
                PageMargins = new TsPageMargins {
                    Top = 10,
                    Bottom = 10,
                    Left = 12,
                    Right = 10,
                },
                PaperKind = PaperKind.A4,
                UseDefaultFooterInTemplate = true
            };

            if (m_printContractSettings.PlainList) {
                document.Landscape = true;
            } else {
                document.PrintLayoutColumns = 2;
            }

            document.SetDefaultFooter();
            return document;
        }

        /// <summary>
        /// Rows are grouped by production, keeping only entries flagged UseRoleFee. Each production
        /// line shows its performance and cover-performance totals. Rehearsal, agency, dues and
        /// charges are collected across all productions and shown once each below. The return value
        /// is the sum of every amount shown.
        /// </summary>
        private double CreateGuestNnTable(TsDocument document, List<ProductionRoleContract> rc) {
            double sum = 0;

            var productions = rc.GroupBy(n => n.Role.Production);
            var table = GetNewTable(document);

            var headerRow = table.AddNewRow();
            headerRow.Format.Border.Bottom.BorderStyle = TsBorder.TsBorderStyle.single;
            headerRow.Format.Border.Bottom.Width = 0.2;
            headerRow.Cells[0].Text = Properties.Resources.PrintContract_CreateGuestNnTable_Header;
            headerRow.Cells[0].ColSpan = 2;

            double agencySum = 0;
            double socialCostSum = 0;
            double chargesSum = 0;
            double rehearsalSum = 0;
            foreach (var production in productions) {
                double productionSum = 0;
                var productionRows = production.Where(n => n.UseRoleFee).ToList();

                rehearsalSum += productionRows.Sum(n => n.RehearsalTotalFee);
                productionSum = productionRows.Sum(n => n.PerformanceTotalFee + n.CoverPerformanceTotalFee);

                if (m_printContractSettings.WithAgency) {
                    agencySum += productionRows.Sum(n => n.AgencyFee);
                }

                if (m_printContractSettings.WithSocialCost) {
                    socialCostSum += productionRows.Sum(n => n.DuesValue);
                }

                if (m_printContractSettings.WithChages) {
                    chargesSum += productionRows.Sum(n => n.OvernightCostsFlat + n.TravelCostsFlat + n.TravelCostsPerformanceTotal + n.OvernightCostsPerformanceTotal);
                }

                // A production with a zero performance sum gets no line, although its rehearsal,
                // agency, social cost and charge amounts still count in the summary rows.
                if (productionSum != 0) {
                    var row = table.AddNewRow();
                    // Role short names are listed once each, comma-separated, in brackets after
                    // the title.
                    row.Cells[0].Text = production.Key.Title.AddWithBrackets(productionRows.JoinToString(", ", n => n.Role.ShortName, JoinToStringOptions.Distinct));
                    row.Cells[1].SetNumericValue(productionSum, NumberFormat);
                    sum += productionSum;
                }

            }

            if (rehearsalSum > 0) {
                var row = table.AddNewRow();
                row.Cells[0].Text = "Probenhonorar";
                row.Cells[1].SetNumericValue(rehearsalSum, NumberFormat);
                sum += rehearsalSum;
            }


            if (agencySum > 0) {
                var row = table.AddNewRow();
                row.Cells[0].Text = Properties.Resources.PrintContract_Phrase_AgencyCostsSum;
                row.Cells[1].SetNumericValue(agencySum, NumberFormat);
                sum += agencySum;

                if (m_printContractSettings.WithAgencySalesTax) {
                    // The VAT rate is looked up again for the period start rather than read from
                    // the totals model, and the agency VAT is added into the guest sum.
                    float taxValue = Dependency.Resolve<ITaxService>().GetTaxValue(ts_DataTaxes.TaxType.VAT, m_period.Start);
                    double agencyTaxsum = agencySum * taxValue / 100;
                    row = table.AddNewRow();
                    row.Cells[0].Text = string.Format(Properties.Resources.PrintContract_Phrase_VAT, taxValue);
                    row.Cells[1].SetNumericValue(agencyTaxsum, NumberFormat);
                    sum += agencyTaxsum;
                }

            }

            if (socialCostSum > 0) {
                var row = table.AddNewRow();
                row.Cells[0].Text = Properties.Resources.PrintContract_Phrase_SocialCostsSum;
                row.Cells[1].SetNumericValue(socialCostSum, NumberFormat);
                sum += socialCostSum;
            }

            if (chargesSum > 0) {
                var row = table.AddNewRow();
                row.Cells[0].Text = Properties.Resources.PrintContract_Phrase_ChargesSum;
                row.Cells[1].SetNumericValue(chargesSum, NumberFormat);
                sum += chargesSum;
            }

            document.Elements.Add(new TextElement(document));
            // As with the contract tables, the guest table is one unsplittable row group.
            table.RowGroups.Add(new TableElement.RowGroup { CanSplit = false, StartIndex = 0, Length = table.Rows.Count });
            document.Elements.Add(table);
            return sum;
        }

        public string Area => Properties.Resources.PrintContract_Area;

        /// <summary>
        /// Set by the caller before filtering; CreateFilter copies it into the period field used
        /// for the rest of the run.
        /// </summary>
        public Zeitraum Period { get; set; }

        /// <summary>
        /// Lets the user pick any period rather than one tied to a season.
        /// </summary>
        public bool AllowFreePeriodSelection => true;

        public IList<ts_DataOwnerGroup> OwnerGroups { get; set; }

        /// <summary>
        /// Reloads the view's production list for the chosen season, so the production filter
        /// offers that season's productions.
        /// </summary>
        public void OnSeasonChanged(ts_DataSeason season) {
            m_control.LoadProductions(season);
        }

        public IList<ts_Module> Module => Jalbeno.DataClasses.Module.ArtisticModuls;
        public ts_DataPermission.ts_PermissionArea? PermissionArea => ts_DataPermission.ts_PermissionArea.Module;

        /// <summary>
        /// Returns no predefined periods.
        /// </summary>
        public IList<Tuple<Zeitraum, string, ts_DataSeason>> GetPeriod() {
            return null;
        }

        public override Control SettingsControl => m_control;
    }
}
