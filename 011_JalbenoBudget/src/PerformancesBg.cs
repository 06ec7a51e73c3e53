/*
 * Wraps one activity as a row of the performance budget report and derives every figure from that
 * activity, its lazily created detail record, the cast fees set by the caller and shared report
 * settings. Ticket income comes from places, subscriptions and a frequency built from capacity
 * offsets in percentage points. Royalty costs apply the work version's percentages to an income
 * chosen by a fallback order. Tax rates are fetched once per row and cached. GetPerformanceBGList
 * loads the activities with their related data and builds the rows, and Save writes back only the
 * detail record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Artistic.PersonPayOffReport;
using Jalbeno.Core.Forms.Plan;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.History;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Cast;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Budget
{
    public partial class PerformancesBg : IDataClass, PerformanceBudgetRapport.IPerformanceBudgetRow
    {
        [NotNull]
        public DayInfo DateInfo { get; set; }

        /// <summary>
        /// Exposes the wrapped activity; nearly every other member reads through the same
        /// m_activity field.
        /// </summary>
        [NotNull]
        public ts_DataActivity Activity => m_activity;

        /// <summary>
        /// Marker for using sales tax in calculations and in data output (excel/..) or not.
        /// </summary>
        public bool WithSalesTax { get; set; }

        public DateTime? Start => m_activity.Start;

        public DateTime Date => m_activity.Date;

        /// <summary>
        /// Year first, then month, day and hour, so ordinal string order matches time order to the
        /// hour; minutes are dropped, so two starts within the same hour sort as equal.
        /// </summary>
        public string SortDate => m_activity.Start.ToString("yyyyMMddHH");

        /// <summary>
        /// Month name comes from the current culture, so this text is for display, while YearMonth
        /// is the culture-independent key for grouping.
        /// </summary>
        public string YearMonthName => Date.ToString("yyyy MMMM");

        public string YearMonth => Date.ToString("yyyyMM");


        public string ProductionName => m_activity.Title;

        public ts_DataProduction Production => Activity.Production;

        public string EventName => m_activity.ActivityType.ShortPrintName;

        public string GenreName => m_activity.Production.Genre.Name;

        public bool IsPerformance => m_activity.ActivityType.IsPerformance;

        public string StageName => m_activity.Stage.ShortName;

        public string VariantCode => m_activity.Variant.Code;

        /// <summary>
        /// Yields an empty string, not null, when the activity has no effective price category.
        /// </summary>
        public string PriceName
        {
            get
            {
                var erg = string.Empty;
                if (m_activity.EffectivPriceCategory != null)
                {
                    erg = m_activity.EffectivPriceCategory.ShortName;
                }


                return erg;
            }
        }

        /// <summary>
        /// The getter reads the activity's effective category, but the setter writes the detail
        /// record's PriceCategory field, so reads and writes go through different members.
        /// </summary>
        [CanBeNull]
        public ts_DataPriceCategory PriceGroup
        {
            get { return m_activity.EffectivPriceCategory; }
            // Going through AuffDetails creates and attaches a detail record if none exists yet.
            set { AuffDetails.PriceCategory = value; }
        }

        [CanBeNull]
        public ts_DataSaleState SaleState
        {
            // Getters check m_activity.AuffDetails directly instead of AuffDetails so that reading
            // never creates a detail record; only setters do.
            get
            {
                if (m_activity.AuffDetails != null)
                {
                    return m_activity.AuffDetails.SaleState;
                }
                return null;
            }

            set { AuffDetails.SaleState = value; }
        }

        public int? VisitorsQuota
        {
            get
            {
                if (m_activity.AuffDetails != null)
                {
                    return m_activity.AuffDetails.VisitorsQuota;
                }
                return null;
            }

            set { AuffDetails.VisitorsQuota = value; }
        }

        public int? VisitorsActual
        {
            get
            {
                if (m_activity.AuffDetails != null)
                {
                    return m_activity.AuffDetails.ActualVisitors;
                }
                return null;
            }

            set { AuffDetails.ActualVisitors = value; }
        }

        [CanBeNull]
        public ts_DataSeatingPlan SpecialSeatingPlan
        {
            get { return m_activity.SeatingPlan; }
            set { AuffDetails.SpecialSeatingPlan = value; }
        }


        /// <summary>
        /// Frequency is scaled to percent and truncated by the int cast, e.g. 0.756 becomes 75.6
        /// and then 75 before the price category computes its average.
        /// </summary>
        public double AveragePrice
        {
            get
            {
                double Result;
                if (m_activity.EffectivPriceCategory != null)
                {
                    var Multiplier = Frequency * 100d;
                    Result = m_activity.EffectivPriceCategory.GetAveragePrice((int)Multiplier);
                }
                else
                {
                    // Without a price category the fallback price from the shared report settings
                    // is used.
                    Result = m_reportSettings.AveragePriceForNoEntry;
                }


                return Result;
            }
        }

        public int? Places
        {
            // Reads the activity's effective seat count, while the setter writes NumberOfSeats on
            // the detail record.
            get => m_activity.EffectivPlaces;
            set => AuffDetails.NumberOfSeats = value;
        }

        public string SubscriptionNames
        {
            get
            {
                var erg = string.Empty;
                if (m_activity.Subscriptions != null && m_activity.Subscriptions.Count > 0)
                {
                    // Joins the codes of all linked subscriptions with ", "; an empty or null list
                    // yields an empty string.
                    erg = m_activity.Subscriptions.JoinToString(", ", aa => aa.Subscription.Code);
                }

                return erg;
            }
        }

        public IList<ts_DataActivityCosts> CostIncomeList => m_activity.Costs;

        public ICollection<IFeeSelector> CastFees
        {
            get { return m_castFees; }
            set { m_castFees = value; }
        }

        /// <summary>
        /// Default cost-type filter for the short GetFee overload, so the role-group properties
        /// count only these fee types.
        /// </summary>
        public static List<MaturityCostType> GuestFeeTypes = new List<MaturityCostType>
            { MaturityCostType.Acter, MaturityCostType.Leading, MaturityCostType.Short, MaturityCostType.Long, MaturityCostType.Collective};
        /// <summary>
        /// Holds the two charge extension types; GuestCharges builds its own array of the same two
        /// types.
        /// </summary>
        public static List<MaturityCostType> ChargeType = new List<MaturityCostType> { MaturityCostType.ChargeExtensionLezDirect, MaturityCostType.ChargeExtensionLezIndirect };


        /// <summary>
        /// Shortcut that restricts to cast-role fee items of the given role group with the guest
        /// fee types and no owner-group filter.
        /// </summary>
        public object GetFee(ts_DataRoleType.RoleTypeCategoryGroups type, FeeValuePart part = FeeValuePart.Sum)
        {
            return GetFee(PerformanceBudgetRapport.FeeOutput.CastRoles, type, GuestFeeTypes, null, part);
        }

        /// <summary>
        /// Narrows m_castFees with one optional filter after another and sums the selected value
        /// part. The result is boxed, and the properties below unbox it with (double), which
        /// matches the boxed 0.0 returned when no fees are set.
        /// </summary>
        public object GetFee(PerformanceBudgetRapport.FeeOutput output, ts_DataRoleType.RoleTypeCategoryGroups type, IList<MaturityCostType> costType, [CanBeNull] HashSet<ts_DataOwnerGroup> ownerGroups = null, FeeValuePart part = FeeValuePart.Sum)
        {
            if (m_castFees == null)
            {
                return 0.0;
            }

            IEnumerable<IFeeSelector> items = m_castFees;
            // Any output value other than CastRoles or NonCastRoles keeps fee items of both kinds.
            if (output == PerformanceBudgetRapport.FeeOutput.CastRoles)
            {
                items = items.Where(n => n is FeeCastItems);
            }
            else if (output == PerformanceBudgetRapport.FeeOutput.NonCastRoles)
            {
                items = items.Where(n => n is NotCastedFeeItem);
            }

            // A type of 0 disables role filtering. Otherwise an item passes when it has no role or
            // its role's main category area is one of the flags in type; e.g. with
            // Schauspiel|Regie an item whose area is Regie is kept.
            if (type != 0)
            {
                items = items.Where(n => n.Role == null || type.HasFlag(n.Role.RoleType.MainTypeCategoryArea));
            }

            // An empty cost-type list keeps all cost types; otherwise an item passes when its cost
            // type equals any entry.
            if (costType.Count > 0)
            {
                items = items.Where(n => n.CostType.EqualsAny(costType));
            }

            // A null or empty owner-group set keeps all owner groups.
            if (ownerGroups != null && ownerGroups.Count > 0)
            {
                items = items.Where(n => ownerGroups.Contains(n.OwnerGroup));
            }

            // The deferred query runs only here, calling GetValue with the requested part once per
            // remaining item.
            return items.Sum(n => n.GetValue(part));
        }


        /// <summary>
        /// Summe der Schauspieler Gagen
        /// </summary>
        public double GuestActerFee => (double)GetFee(ts_DataRoleType.RoleTypeCategoryGroups.Schauspiel);

        /// <summary>
        /// Summe Gastspiel leitender 
        /// </summary>
        public double GuestLeadingFee => (double)GetFee(ts_DataRoleType.RoleTypeCategoryGroups.Regie);

        /// <summary>
        /// Summe Belastungen direkt
        /// </summary>
        public double GuestCharges => (double)GetFee(PerformanceBudgetRapport.FeeOutput.CastRoles, 0, new[] { MaturityCostType.ChargeExtensionLezDirect, MaturityCostType.ChargeExtensionLezIndirect });

        /// <summary>
        /// Gastspiel Aushilfen
        /// </summary>
        public double GuestCollectiveFee => (double)GetFee(ts_DataRoleType.RoleTypeCategoryGroups.Statisterie);

        /// <summary>
        /// Totalsumme Workforce
        /// </summary>
        public double WorkforceTotalFee
        {
            // Adds only dictionary entries whose calculation type is Total, leaving entries of
            // other calculation types out of the sum; a null dictionary gives 0.
            get
            {
                if (WorkForceDic != null)
                    return WorkForceDic.Where(n => n.Key.Item2 == WorkforceCostCalculation.tsWorkForceCalculationType.Total).Sum(w => w.Value);
                return 0d;
            }
        }

        /// <summary>
        /// Summe der Gagen
        /// </summary>
        public double TotalFees
        {
            // Charges and ensemble bonus are filtered by cost type only, while social and agency
            // costs take every fee item, cast or not.
            get
            {
                double Result = 0.0;
                if (m_castFees != null)
                {
                    // Agency costs already include tax when WithSalesTax is set, so TotalFees
                    // follows that flag.
                    Result +=
                        GuestActerFee +
                        GuestLeadingFee +
                        GuestCollectiveFee + GuestCharges+
                        SocialCosts +
                        AgencyCosts + EnsembleBonusFee;
                }

                return Result;
            }
        }

        /// <summary>
        /// Summe der Kosten
        /// </summary>
        public double TotalCosts => CostsSum + TotalFees  + WorkforceTotalFee + RoyaltyCosts;

        /// <summary>
        /// Summe der Ensemblebonus Gagen
        /// </summary>
        public double EnsembleBonusFee => (double)GetFee(PerformanceBudgetRapport.FeeOutput.CastRoles, 0, new[]{ MaturityCostType.Ensemble });


        /// <summary>
        /// Prozentsumme Tantiemen
        /// </summary>
        public double Royalty => RoyaltyChoreography + RoyaltyMusic;

        /// <summary>
        /// Tantiemen Choreographie Prozent
        /// </summary>
        public double RoyaltyChoreography
        {
            // Returns 0 when the production has no work version or the percentage is not set, so
            // royalties never fail on incomplete data.
            get
            {
                if (m_activity.Production.WorkVersion == null)
                {
                    return 0;
                }
                return m_activity.Production.WorkVersion.RoyaltyChoreographyPercentage ?? 0d;
            }
        }

        /// <summary>
        /// Tantiemen Musik Prozent
        /// </summary>
        public double RoyaltyMusic
        {
            get
            {
                if (m_activity.Production.WorkVersion == null)
                {
                    return 0;
                }
                return m_activity.Production.WorkVersion.RoyaltyMusicPercentage ?? 0d;
            }

        }

        public double SalesTaxValue
        {
            // Fetched from the tax service for the activity's date on first access and cached for
            // the life of the row; the cached value is not refreshed if the date changes
            // afterwards.
            get
            {
                if (!m_salesTaxValue.HasValue)
                {
                    m_salesTaxValue = (double)m_taxService.GetTaxValue(ts_DataTaxes.TaxType.Mwst, Activity.Date);
                }

                return m_salesTaxValue.Value;
            }
        }

        public double ReducedSalesTaxValue
        {
            // Same caching as SalesTaxValue for the reduced rate, which GetRoyaltyCosts adds when
            // WithSalesTax is set.
            get
            {
                if (!m_reducedSalesTaxValue.HasValue)
                {
                    m_reducedSalesTaxValue = (double)m_taxService.GetTaxValue(ts_DataTaxes.TaxType.MwstRed, Activity.Date);
                }

                return m_reducedSalesTaxValue.Value;
            }
        }

        /// <summary>
        /// Tantiemen Kosten Gesamt
        /// </summary>
        public double RoyaltyCosts => GetRoyaltyCosts(Royalty);

        /// <summary>
        /// Tantiemen Kosten Musik
        /// </summary>
        public double RoyaltyMusicCosts => GetRoyaltyCosts(RoyaltyMusic);

        /// <summary>
        /// Tantiemen Kosten Choreographie
        /// </summary>
        public double RoyaltyChoreographyCosts => GetRoyaltyCosts(RoyaltyChoreography);

        /// <summary>
        /// Multiplies a chosen income by the royalty percent, optionally adds reduced sales tax and
        /// rounds to cents. Example: income 10000 and 12 percent give 1200, and a reduced rate of
        /// 2.5 adds 30 for 1230.
        /// </summary>
        private double GetRoyaltyCosts(double royalty)
        {
            // Picks the income by precedence: actual income, then the mean of worst and best case
            // when positive, then best case, then worst case, else 0.
            double GetIncome()
            {
                if (Activity.AuffDetails == null)
                {
                    return 0;
                }

                // Verkaufsstand übernimmt die Schritte 1 - 3
                if (Activity.AuffDetails.IncomeActual.HasValue)
                {
                    return Activity.AuffDetails.IncomeActual.Value;
                }

                // Budgethistorie übernimmt Schritt 2 - 3
                if (IncomeMiddleCase > 0)
                {
                    return IncomeMiddleCase;
                }

                // Vorgaben übernehmen Schritt 3
                if (Activity.AuffDetails.IncomeBestCase.HasValue)
                {
                    return Activity.AuffDetails.IncomeBestCase.Value;
                }

                // Arbeitsblatt Prognose
                if (Activity.AuffDetails.IncomeWorstCase.HasValue)
                {
                    return Activity.AuffDetails.IncomeWorstCase.Value;
                }

                return 0;
            }


            double erg;
            // Without a detail record there are no income figures, so the royalty cost is 0 and no
            // tax is computed.
            if (Activity.AuffDetails == null)
            {
                return 0;
            }

            erg = GetIncome() * royalty / 100;

            if (WithSalesTax)
            {
                erg += erg * ReducedSalesTaxValue / 100;
            }

            // Midpoints round away from zero rather than to even.
            return Math.Round(erg, 2, MidpointRounding.AwayFromZero);
        }

        public string CostUnit
        {
            get
            {
                // Both cost unit properties give an empty string when the activity has no cost
                // unit.
                if (m_activity.CostUnit != null)
                {
                    return m_activity.CostUnit.Description;
                }

                return string.Empty;
            }
        }

        public string CostUnitNo
        {
            get
            {
                if (m_activity.CostUnit != null)
                {
                    return m_activity.CostUnit.Number;
                }

                return string.Empty;
            }
        }

        public double CostsSum => GetCostsSum(null);

        /// <summary>
        /// EffectiveCosts is keyed by production cost type; only expense entries are summed, and a
        /// null or empty type set means all expense types, which is how CostsSum calls it.
        /// </summary>
        public double GetCostsSum(HashSet<ts_DataProductionCostType> productionCostTypes)
        {
            var query = m_activity.Costs.EffectiveCosts.Where(n => n.Key.CostOrIncome == CostIncome.Ausgaben);

            if (productionCostTypes != null && productionCostTypes.Count != 0)
            {
                query = query.Where(c => productionCostTypes.Contains(c.Key));
            }

            return query.Sum(n => n.Value);
        }

        /// <summary>
        /// Sums projected expense costs kept on the production itself whose calculation date falls
        /// in the activity's season, and returns them as text with two decimals and current-culture
        /// grouping.
        /// </summary>
        public string ProductionCostOther => m_activity.Production.Costs.Where(n =>
            n.Cost.CostOrIncome == CostIncome.Ausgaben &&
            n.Cost.ProPerformance == CostsPer.Produktion &&
            m_activity.Season.Period.ContainsDate(n.CalculationDate)).Sum(n => n.ProjectedCosts).ToString("N2");

        /// <summary>
        /// Sozailkosten Oeftlich und Privat
        /// </summary>
        public double SocialCosts
        {
            get
            {
                double erg = 0.0;
                if (m_castFees != null)
                {
                    // Both social cost flags are combined into one part and passed in a single
                    // GetValue call per fee item, over all items without a cast-role filter.
                    erg += m_castFees.Sum(n => n.GetValue(FeeValuePart.SemDirectOeffly| FeeValuePart.SemDirectPrivat));
                }

                return erg;
            }
        }

        /// <summary>
        /// AGentur Kosten Steuer und Prozent
        /// </summary>
        public double AgencyCosts
        {
            get
            {
                //Bei den Gagenen sind Agenturspesen pauschal im Total, Steuer-Berechnung später : Steuer bie der Rechnungstellung
                // Bei den Prozenten jedoch muss die Steuer sofort berechnet werden da in die Gage eingerechnet wird.  
                double erg = 0.0;
                if (m_castFees == null)
                    return erg;

                //Bereits mit Steuer berechnet
                if (WithSalesTax)
                {
                    // The tax part is used when WithSalesTax is set, otherwise the plain agency
                    // cost part, so a row never counts both.
                    erg += m_castFees.Sum(n => n.GetValue(FeeValuePart.AGenturTax));
                }
                else
                {
                    erg += m_castFees.Sum(n => n.GetValue(FeeValuePart.AGenturKosten));
                }

                return erg;
            }
        }

        /// <summary>
        /// Anzahl der Kunden mit Abonnement
        /// </summary>
        public int SubscriptionPlaces
        {
            get
            {
                var erg = 0;
                if (m_activity.Subscriptions != null)
                {
                    // Each subscription adds its full place count, whatever the activity's seat
                    // count; FreeSalePlaces clamps the difference so the excess cannot go
                    // negative.
                    foreach (var sub in m_activity.Subscriptions)
                    {
                        // gesamter Platteninhalt
                        erg += sub.Subscription.Places;
                    }
                }

                return erg;
            }
        }

        /// <summary>
        /// Abonnement Einnahmen
        /// </summary>
        public double SubscriptionIncome
        {
            get
            {
                var erg = 0.0;
                if (m_activity.Subscriptions != null)
                {
                    foreach (var sub in m_activity.Subscriptions)
                    {
                        // Subscription income is places times the subscription's average price
                        // and, unlike free sale, is not scaled by Frequency.
                        erg += sub.Subscription.Places * sub.Subscription.AvaragePrice;
                    }
                }

                return erg;
            }
        }

        /// <summary>
        /// Freier Verkauf Einnahmen
        /// </summary>
        public double TicketFreeSaleIncome => FreeSalePlaces * AveragePrice;

        /// <summary>
        /// Summe Einnahmen
        /// </summary>
        public double TicketSale => TicketFreeSaleIncome + SubscriptionIncome;

        /// <summary>
        /// Weitere Einnahmen
        /// </summary>
        public double FurtherIncome => m_activity.Costs.EffectiveCosts.Where(n => n.Key.CostOrIncome == CostIncome.Einnahmen).Sum(n => n.Value);

        public double TotalIncome => TicketSale + FurtherIncome;

        public int FreeSalePlaces
        {
            get
            {
                // Null places count as 0. Example: 500 places minus 300 subscription places leave
                // 200, and a frequency of 0.8 gives 160.
                var plc = Places.GetValueOrDefault();
                var erg = plc - SubscriptionPlaces;
                if (erg < 0)
                {
                    erg = 0;
                }

                // Convert.ToInt32 rounds to the nearest integer and sends .5 to the even
                // neighbour, so 160.5 becomes 160.
                erg = Convert.ToInt32(erg * Frequency);

                // Caps the forecast at the seat count in case the frequency exceeds 1.
                if (erg > plc)
                {
                    erg = plc;
                }


                return erg;
            }
        }

        /// <summary>
        /// A forecast built from free sale and subscriptions, independent of the recorded
        /// VisitorsActual.
        /// </summary>
        public int Visitors => FreeSalePlaces + SubscriptionPlaces;


        public double BaseCapacity
        {
            get
            {
                // An average of 0 in the settings is replaced by 1, a neutral factor for
                // FrequencyMultiplied100.
                if (m_reportSettings.AverageOldSeasons != 0)
                {
                    return m_reportSettings.AverageOldSeasons;
                }
                return 1;
            }
        }


        public double CapacityOffsetWeekday
        {
            // Getter and setter go to the report settings, which GetPerformanceBGList shares
            // across all rows, so setting this changes the value seen by every row on the same
            // weekday.
            get { return m_reportSettings.GetDayValue(Date.DayOfWeek); }
            set { m_reportSettings.SetDayValue(Date.DayOfWeek, value); }
        }

        public double CapacityOffsetMonth
        {
            // Like the weekday offset, this value is shared by every row in the same month.
            get { return m_reportSettings.GetMonthValue(Date.Month); }
            set { m_reportSettings.SetMonthValue(Date.Month, value); }
        }


        public double CapacityOffsetDay
        {
            get
            {
                // Re-reads the calendar day from the cache on every get and keeps it in
                // m_calenderDay for the setter.
                m_calenderDay = ts_evt.BasicCache.GetCalenderDay(m_activity.Date).Calendar;
                if (m_calenderDay != null)
                {
                    return m_calenderDay.CapacityOffset;
                }

                return 0;
            }
            set
            {
                // The setter works only on the day held by the last get; if no get found a day,
                // setting does nothing.
                if (m_calenderDay != null)
                {
                    m_calenderDay.CapacityOffset = value;
                    string message;
                    // The calendar day is saved right away, and a failed save is turned into an
                    // exception carrying the save message.
                    if (!m_calenderDay.Save(out message))
                    {
                        throw new Exception(message);
                    }
                }
            }
        }


        /// <summary>
        /// Offsets for start time, price category, production within the season and activity type
        /// all come from the shared report settings.
        /// </summary>
        public double CapacityOffsetTime => m_reportSettings.GetCapacityOffsetByTime(m_activity.Start);


        public double CapacityOffsetPrice => m_reportSettings.GetPriceGroupCapacityOffset(m_activity.PriceCategoryId);


        public double CapacityOffsetProduction => m_reportSettings.GetProductionCapacityOffset(m_activity.ProductionId, m_activity.Season.SeasonId);

        public double CapacityOffsetActivetyType => m_reportSettings.GetActivityTypeCapacityOffset(m_activity.ActivityType.ActivityTypeId);
        /// <summary>
        /// Filled by GetPerformanceBGList from the employee capacity dictionary when capacity is
        /// requested; otherwise it stays 0.
        /// </summary>
        public double CapacityOffsetActivetyPerson { get; set; }

        /// <summary>
        /// Returns the settings' subscription offset when the activity has at least one
        /// subscription, else 0.
        /// </summary>
        public double CapacityOffsetSubscription =>
            m_activity.Subscriptions.Count > 0
                ? m_reportSettings.CapacityOffsetSubPerfomance
                : 0;

        /// <summary>
        /// Frequenz 100 multipliziert, damit wirklich in Excel der Faktor darf nicht in Prozent sein aber in Integer
        /// </summary>
        public double FrequencyMultiplied100 { 
            // Adds all offsets as percentage points to 100, scales by BaseCapacity and caps at
            // 100. Example: weekday -10 and month +5 give 95, and a base of 0.9 makes 85.5. A
            // negative total is not raised to 0.
            get
            {
                var erg = CapacityOffsetWeekday + CapacityOffsetMonth + CapacityOffsetDay + CapacityOffsetTime +
                          CapacityOffsetPrice + CapacityOffsetProduction + CapacityOffsetActivetyType + CapacityOffsetActivetyPerson;
                erg += 100;
                erg *= BaseCapacity;
                if (erg > 100)
                {
                    return 100;
                }

                return erg;
            }
        }

        /// <summary>
        /// Frequenz in %
        /// </summary>
        public double Frequency => FrequencyMultiplied100 / 100.0;

        public double? IncomeBestCase
        {
            get
            {
                // Without a detail record the getter gives 0.0, but with a record whose value is
                // unset it gives null; IncomeWorstCase and IncomeActual behave the same way.
                if (m_activity.AuffDetails != null)
                {
                    return m_activity.AuffDetails.IncomeBestCase;
                }


                return 0.0;
            }
            set { AuffDetails.IncomeBestCase = value; }
        }

        public double? IncomeWorstCase
        {
            get
            {
                if (m_activity.AuffDetails != null)
                {
                    return m_activity.AuffDetails.IncomeWorstCase;
                }


                return 0.0;
            }
            set { AuffDetails.IncomeWorstCase = value; }
        }

        public double? IncomeActual
        {
            get
            {
                if (m_activity.AuffDetails != null)
                {
                    return m_activity.AuffDetails.IncomeActual;
                }


                return 0.0;
            }
            set { AuffDetails.IncomeActual = value; }
        }

        public bool IncomeActualIsTemporary
        {
            // False when there is no detail record.
            get => m_activity.AuffDetails != null && m_activity.AuffDetails.IncomeActualIsTemporary;
            set { AuffDetails.IncomeActualIsTemporary = value; }
        }

        public string BudgetNote
        {
            get
            {
                if (m_activity.AuffDetails != null)
                {
                    return m_activity.AuffDetails.BudgetNote;
                }


                return null;
            }
            set { AuffDetails.BudgetNote = value; }
        }
        /// <summary>
        /// IncomeMax hat Vorrang zum Preis. PriceGroup berechnet noch nicht wenn IncomeMax ein Wert eingetragen ist.
        /// </summary>
        [CanBeNull]
        public double? IncomeMax
        {
            get
            {
                if (m_activity.AuffDetails != null && m_activity.AuffDetails.IncomeMax != null)
                {
                    return m_activity.AuffDetails.IncomeMax;
                }

                if (m_activity.EffectivPriceCategory != null)
                {
                    // Spezielle Preisdefinition abfragen
                    if (m_activity.SeatingPlan != null)
                    {
                        // The lookup key pairs the seating plan with the price category; a missing
                        // pair leaves seasonBySp null and falls back to the category value.
                        m_activity.Season.SeasonSeatingPlanPriceCategories.TryGetValue(
                            Tuple.Create(m_activity.SeatingPlan, m_activity.EffectivPriceCategory), out var seasonBySp);
                        if (seasonBySp != null)
                        {
                            if (seasonBySp.IncomeMax != null)
                            {
                                return seasonBySp.IncomeMax;
                            }
                        }
                    }


                    return m_activity.EffectivPriceCategory.IncomeMax;
                }

                return null;
            }
            set
            {
                // Setting -1 or null clears the stored override, so the getter falls back to the
                // seating-plan or price-category value again.
                if (value == -1 || value == null)
                {
                    AuffDetails.IncomeMax = null;
                    return;
                }
                AuffDetails.IncomeMax = value;
            }
        }


        /// <summary>
        /// Prozentsatz des Einkommen im Verhältnis zur IncomeMax
        /// </summary>
        public double IncomeActualMaxProz
        {
            // Example: actual 6000 against a maximum of 8000 gives 75. It is 0 when either value
            // is missing or the maximum is not positive; IncomeMax is recomputed on each access.
            get
            {
                if (IncomeActual != null)
                    if (IncomeMax != null)
                        if (IncomeMax > 0)
                        {
                            double erg = (double)IncomeActual / (double)IncomeMax * 100;
                            return erg;
                        }

                return 0.0;
            }
        }

        /// <summary>
        /// Prozentsatz des IncomeBestCase im Verhältnis zur IncomeMax
        /// </summary>
        public double IncomeBestCaseProz
        {
            get
            {
                if (IncomeBestCase != null)
                    if (IncomeMax != null)
                        if (IncomeMax > 0)
                        {
                            double erg = (double)IncomeBestCase / (double)IncomeMax * 100;
                            return erg;
                        }

                return 0.0;
            }
            set
            {
                // A null or zero maximum ignores the write. Example: maximum 8000 and 60 percent
                // store 4800 as best case.
                if (IncomeMax == null || IncomeMax == 0) return;
                IncomeBestCase = IncomeMax * value / 100;
            }
        }
        /// <summary>
        /// Prozentsatz des IncomeWorstCase im Verhältnis zur IncomeMax
        /// </summary>
        public double IncomeWorstCaseProz
        {
            get
            {
                if (IncomeWorstCase != null)
                    if (IncomeMax != null)
                        if (IncomeMax > 0)
                        {
                            double erg = (double)IncomeWorstCase / (double)IncomeMax * 100;
                            return erg;
                        }

                return 0.0;
            }
            set
            {
                // Same conversion from percent to amount as IncomeBestCaseProz, written to the
                // worst case.
                if (IncomeMax == null || IncomeMax == 0) return;
                IncomeWorstCase = IncomeMax.Value * value / 100;
            }
        }

        /// <summary>
        /// Mean of worst and best case, e.g. 3000 and 5000 give 4000; 0 when either is null.
        /// </summary>
        public double IncomeMiddleCase => IncomeWorstCase != null && IncomeBestCase != null ? (IncomeWorstCase.Value + IncomeBestCase.Value) / 2 : 0;

        /// <summary>
        /// Example: a middle case of 4000 against a maximum of 8000 gives 50; 0 when the maximum is
        /// null or not positive.
        /// </summary>
        public double IncomeMiddleCaseProz => IncomeMax != null ? IncomeMax.Value > 0 ? IncomeMiddleCase / IncomeMax.Value * 100 : 0 : 0;


        /// <summary>
        /// Lazily creates a new detail record from the data cache and attaches it to the activity.
        /// Every setter goes through here, so writing any detail-backed value creates the record
        /// that Save later persists.
        /// </summary>
        private ts_DataActivityDetails AuffDetails
        {
            get
            {
                if (m_activity.AuffDetails == null)
                {
                    var erg = ts_evt.DataCache.GetDataNew<ts_DataActivityDetails_C, ts_DataActivityDetails>();
                    m_activity.AuffDetails = erg;
                }

                return m_activity.AuffDetails;
            }
        }
        /// <summary>
        /// Keyed by a text and a calculation type; set from outside and read only by
        /// WorkforceTotalFee, which tolerates null.
        /// </summary>
        public Dictionary<Tuple<string, WorkforceCostCalculation.tsWorkForceCalculationType>, double> WorkForceDic { get; set; }

        /// <summary>
        /// Returns the change history of one field, matched case-insensitively, after skipping the
        /// first skip entries. Each entry combines its change date in general short format with the
        /// new value, using "--" for an empty value, and entries are joined by newlines. Null when
        /// there is no detail record.
        /// </summary>
        [CanBeNull]
        public string GetFieldHistoryText([NotNull] string fieldName, int skip = 0)
        {
            if (m_activity.AuffDetails != null)
            {
                var erg = m_activity.AuffDetails.FieldChangeHistory
                    .Where(n => n.FieldName.Equals(fieldName, StringComparison.OrdinalIgnoreCase))
                    .Skip(skip);

                return erg.JoinToString("\n", n => n.ChangeDate.ToString("g").Add(string.IsNullOrEmpty(n.NewValue) ? "--" : n.NewValue, " -> "));
            }

            return null;
        }

        #region Static functions

        /// <summary>
        /// Overwrites the filter's base categories and preload flags, so any values the caller set
        /// there are replaced. One ReportSettings for all seasons overlapping the period is shared
        /// by every row. CastFees and WorkForceDic are left unset here, so fee and workforce totals
        /// are 0 until the caller assigns them.
        /// </summary>
        public static IList<PerformancesBg> GetPerformanceBGList(ActivityFilter af, bool withCapacity, bool withProductionFields = false)
        {
            af.BaseCategories =
                ts_DataActivityType_C.ts_BaseCategorys.Vorstellung |
                ts_DataActivityType_C.ts_BaseCategorys.Gastspiel |
                ts_DataActivityType_C.ts_BaseCategorys.Saalvermietung |
                ts_DataActivityType_C.ts_BaseCategorys.Pausenverkauf |
                ts_DataActivityType_C.ts_BaseCategorys.SonstigeVeranstaltung |
                ts_DataActivityType_C.ts_BaseCategorys.Sperre |
                ts_DataActivityType_C.ts_BaseCategorys.Presse |
                ts_DataActivityType_C.ts_BaseCategorys.OperngeschenkSchule |
                ts_DataActivityType_C.ts_BaseCategorys.OperngeschenkPerson |
                ts_DataActivityType_C.ts_BaseCategorys.Stromelektriker;

            var reportSettings = new ReportSettings(ts_DataSeason_C.GetOverlappingSeasons(af.Period).ToList());

            af.Preload = ActivityFilter.PreLoading.ActivityDetails | ActivityFilter.PreLoading.Subscriptions
                                                                   | ActivityFilter.PreLoading.EventCosts;
            if (withProductionFields)
            {
                af.Preload |= ActivityFilter.PreLoading.ProductionFields;
            }

            // Activity costs, productions and their costs, seasons, roles and cost units are
            // loaded up front, before the rows are built and their properties read.
            var dv = new ts_DataActivity_C(ts_evt.aktConnection, af);
            dv.LoadCosts();

            var prods = dv.LoadStuecke();
            prods.LoadCosts();
            prods.LoadSeasons();
            prods.LoadRoles(null);
            prods.LoadCostUnits();

            var erg = new List<PerformancesBg>(dv.Count);
            Dictionary<int, PerformancesBg> taxDic = new Dictionary<int, PerformancesBg>(dv.Count);
            var taxService = Dependency.Resolve<ITaxService>();
            Dictionary<int, double> dictCapacity = null;

            // The capacity dictionary is built only on request; activities missing from it keep a
            // person offset of 0.
            if (withCapacity)
            {
                dictCapacity = ts_DataPersonEmployee_C.GetActivityCapacityDictonary(dv);
            }

            foreach (var activ in dv)
            {
                var newItem = new PerformancesBg(activ, reportSettings, taxService);
                if (dictCapacity != null && dictCapacity.TryGetValue(activ.ActivityId,
                        out var capacityOffsetActivetyPerson))
                {
                    newItem.CapacityOffsetActivetyPerson = capacityOffsetActivetyPerson;
                }

                erg.Add(newItem);
                // Dictionary.Add throws an ArgumentException if two activities share a primary key
                // value.
                taxDic.Add(activ.PrimaryKeyValue, newItem);
            }


            return erg;
        }

        #endregion

        #region IDataClass Members

        /// <summary>
        /// Only a dirty detail record is written; changes on the activity itself, which IsDirty
        /// reports, are not saved here. With nothing to save the result is true and the message is
        /// empty.
        /// </summary>
        public bool Save(out string message)
        {
            var erg = true;
            message = string.Empty;

            if (m_activity.AuffDetails != null && m_activity.AuffDetails.IsDirty)
            {
                erg = m_activity.AuffDetails.Save(out message);
            }

            return erg;
        }

        /// <summary>
        /// Rows always wrap existing activities, so a row is never new.
        /// </summary>
        public bool IsNew { get => false; }

        public bool IsDirty
        {
            get
            {
                if (m_activity.IsDirty)
                {
                    return true;
                }

                // Dirty when either the activity or its detail record has changes.
                return m_activity.AuffDetails != null && m_activity.AuffDetails.IsDirty;
            }
        }

        public bool Delete()
        {
            // Rows cannot be deleted through this class.
            throw new NotSupportedException();
        }

        public void RejectChanges()
        {
            // Detail changes are rejected before the activity's own changes.
            if (m_activity.AuffDetails != null)
            {
                m_activity.AuffDetails.RejectChanges();
            }

            m_activity.RejectChanges();
        }

        #endregion

        #region Privtes Felder

        private readonly ts_DataActivity m_activity;
        /// <summary>
        /// Assigned through CastFees; null makes every fee figure 0.
        /// </summary>
        ICollection<IFeeSelector> m_castFees;
        /// <summary>
        /// The same instance is shared by all rows of one GetPerformanceBGList call, so setters
        /// that write to it affect other rows.
        /// </summary>
        private readonly ReportSettings m_reportSettings;
        private readonly ITaxService m_taxService;
        /// <summary>
        /// Null until the matching tax property is first read.
        /// </summary>
        private double? m_salesTaxValue;
        private double? m_reducedSalesTaxValue;
        /// <summary>
        /// Holds the calendar day from the last CapacityOffsetDay get, which the setter updates.
        /// </summary>
        private ts_DataCalendar m_calenderDay;

        #endregion
    }
}
