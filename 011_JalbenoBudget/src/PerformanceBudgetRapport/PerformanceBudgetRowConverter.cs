/*
 * Turns a performance budget row into report columns. A static, case-insensitive table of named
 * fields reads date, income, costs, margins, coverage percentages, royalties, workforce fees, row
 * type and fees from the row. A second table maps the "production." and "activity." prefixes to
 * factories that build nested converters. Both tables are built once and shared by every instance,
 * and each instance only wraps the row given to its constructor. Income and margin columns read
 * PerformancesBg members, so other rows such as ProductionBudget get null or 0 there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Resources = Jalbeno.Budget.Properties.Resources;

namespace Jalbeno.Budget.PerformanceBudgetRapport
{
    public class PerformanceBudgetRowConverter : ConverterBase<IPerformanceBudgetRow>
    {
        public static string IncomeActual = "incomeActual";
        public static string TotalCosts = "totalCosts";
        public static string MarginIncomeActual = "marginIncomeActual";
        public static string MarginIncomeActualPercent = "marginIncomeActualPercent";
        public static string IncomeMiddleCase = "incomeMiddleCase";
        public static string MarginIncomeMiddleCase = "marginIncomeMiddleCase";
        public static string MarginIncomeMiddleCasePercent = "marginIncomeMiddleCasePercent";
        public static string Costs = "costs";
        public static string RoyaltyCosts = "royaltyCosts";
        public static string RoyaltyMusicCosts = "royaltyMusicCosts";
        public static string RoyaltyChoreographyCosts = "royaltyChoreographyCosts";
        public static string WorkforceCosts = "workforceCosts";
        public static string Fees = "fees";

        /// <summary>
        /// Keyed by each field's Name, ignoring case, so two fields whose names differ only in case
        /// make ToDictionary throw when the type is first used. The rowType column casts every row
        /// that is not a ProductionBudget to PerformancesBg, so the only rows it handles are those
        /// two kinds. In the middle-case margin, ?? binds looser than the minus, so a
        /// non-PerformancesBg row gives 0 for the whole difference.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> ConverterFields =
            new List<IConverterField>
            {
                new DynamicDateTimeConverterField<IPerformanceBudgetRow>("date",
                    Resources.PerformanceCostsIncomeRapport_ColumnDate_Caption, t => t.Date, "d"),

                new DynamicNumberConverterField<IPerformanceBudgetRow>(IncomeActual,
                    Resources.PerformanceCostsIncomeRapport_ColumnIncomeActual_Caption,
                    t => (t as PerformancesBg)?.IncomeActual),

                new DynamicNumberConverterField<IPerformanceBudgetRow>(TotalCosts,
                    Resources.PerformanceCostsIncomeRapport_ColumnTotalCosts_Caption,
                    t => (t as PerformancesBg)?.TotalCosts ?? 0),

                new DynamicNumberConverterField<IPerformanceBudgetRow>(MarginIncomeActual,
                    Resources.PerformanceCostsIncomeRapport_ColumnDiff_Caption,
                    t =>
                    {
                        // For actual income 1000 and total costs 750, the margin is 250.
                        if (t is PerformancesBg performancesBg)
                        {
                            var income = performancesBg.IncomeActual;
                            var costs = performancesBg.TotalCosts;

                            // With no actual income the margin stays null and is not shown as a
                            // negative cost; GetValueOrDefault only unwraps the value after this
                            // check.
                            if (income != null)
                                return income.GetValueOrDefault() - costs;
                        }

                        // The cast makes both branches of the lambda return double?.
                        return (double?)null;
                    }),

                new DynamicNumberConverterField<IPerformanceBudgetRow>(MarginIncomeActualPercent,
                    Resources.PerformanceCostsIncomeRapport_ColumnAmoutOfCoverage_Caption, GetMarginIncomeActualPercent),

                new DynamicNumberConverterField<IPerformanceBudgetRow>(IncomeMiddleCase,
                    Resources.PerformanceCostsIncomeRapport_ColumnMiddleCase_Caption,
                    t => (t as PerformancesBg)?.IncomeMiddleCase ?? 0),

                new DynamicNumberConverterField<IPerformanceBudgetRow>(MarginIncomeMiddleCase,
                    $"{Resources.PerformanceCostsIncomeRapport_ColumnDiff_Caption}".AddWithBrackets(Resources.PerformanceCostsIncomeRapport_ColumnMiddleCase_Caption),
                    t => (t as PerformancesBg)?.IncomeMiddleCase - (t as PerformancesBg)?.TotalCosts ?? 0),

                new DynamicNumberConverterField<IPerformanceBudgetRow>(MarginIncomeMiddleCasePercent,
                    $"{Resources.PerformanceCostsIncomeRapport_ColumnAmoutOfCoverage_Caption}".AddWithBrackets(Resources.PerformanceCostsIncomeRapport_ColumnMiddleCase_Caption),
                    GetMarginIncomeMiddleCasePercent),

                new CostsConverterField(Costs, Resources.PerformanceCostsIncomeRapport_ColumnExtraCosts_Caption),

                new DynamicNumberConverterField<IPerformanceBudgetRow>(RoyaltyCosts, Resources.PerformanceCostsIncomeRapport_ColumnRoyaltyCosts_Caption, t => t.RoyaltyCosts),
                new DynamicNumberConverterField<IPerformanceBudgetRow>(RoyaltyMusicCosts, Resources.PerformanceBudgetRowConverter_RoyaltyMusicCosts, t => t.RoyaltyMusicCosts),
                new DynamicNumberConverterField<IPerformanceBudgetRow>(RoyaltyChoreographyCosts, Resources.PerformanceBudgetRowConverter_RoyaltyChoreographyCosts, t => t.RoyaltyChoreographyCosts),

                new DynamicNumberConverterField<IPerformanceBudgetRow>(WorkforceCosts, Resources.PerformanceBudgetRowConverter_WorkforceCosts, t => t.WorkforceTotalFee, "N2"),

                new DynamicStringConverterField<IPerformanceBudgetRow>("rowType", Resources.PerformanceCostsIncomeRapport_Document_ColumnActivityType_Caption,
                    t => t is ProductionBudget budget ? (budget.IsCreationCostsRow ? Resources.PerformanceCostsIncomeRapport_Document_CreationCosts : Resources.PerformanceBudgetRowConverter_PerformanceRehearsalLumpSum) : ((PerformancesBg)t).Activity.ActivityType.PrintName),

                new FeesConverterField(Fees),
            }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Case-insensitive, so "Production." reaches the same factory; each factory gets the
        /// current row and may receive null.
        /// </summary>
        private static readonly Dictionary<string, Func<IPerformanceBudgetRow, IConverter>> SubConverterLookup =
            new Dictionary<string, Func<IPerformanceBudgetRow, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            {"production.", GetProductionConverter},
            {"activity.", GetActivityConverter},
        };

        /// <summary>
        /// Coverage on actual income is (income − costs) / income × 100, rounded to two places with
        /// midpoints away from zero. For income 1000 and costs 750 the result is 25.
        /// </summary>
        private static double? GetMarginIncomeActualPercent(IPerformanceBudgetRow t)
        {
            if (t is PerformancesBg performancesBg)
            {
                // A null, zero or negative income skips the division and gives 0, not null, so the
                // column shows 0 instead of being blank.
                if (performancesBg.IncomeActual != null && performancesBg.IncomeActual > 0)
                {
                    return Math.Round(((double)performancesBg.IncomeActual - performancesBg.TotalCosts) / (double)performancesBg.IncomeActual * 100, 2, MidpointRounding.AwayFromZero);
                }
            }
            
            return 0;
        }

        /// <summary>
        /// Same formula on the middle-case income. It also returns 0 when that income is not
        /// positive or the row is not a PerformancesBg.
        /// </summary>
        private static double? GetMarginIncomeMiddleCasePercent(IPerformanceBudgetRow t)
        {
            if (t is PerformancesBg performancesBg && performancesBg.IncomeMiddleCase > 0)
            {
                return Math.Round((performancesBg.IncomeMiddleCase - performancesBg.TotalCosts) / performancesBg.IncomeMiddleCase * 100, 2, MidpointRounding.AwayFromZero);
            }

            return 0;
        }

        /// <summary>
        /// The row may be null; it is passed to the base unchanged.
        /// </summary>
        public PerformanceBudgetRowConverter([CanBeNull] IPerformanceBudgetRow data) : base(data)
        {
        }

        /// <summary>
        /// Hands out the shared static table, not a copy.
        /// </summary>
        public override Dictionary<string, Func<IPerformanceBudgetRow, IConverter>> SubConverter => SubConverterLookup;

        public override string FieldNamePrefix => "performanceBudget.";

        public override Dictionary<string, IConverterField> Fields => ConverterFields;

        /// <summary>
        /// With no row, the production converter has no production and uses the base date period.
        /// Otherwise the period is the season that contains the row's date, or a Zeitraum built
        /// from that date alone when no season matches.
        /// </summary>
        private static IConverter GetProductionConverter([CanBeNull] IPerformanceBudgetRow activity)
        {
            if (activity == null)
                return new ProductionConverter(null, ts_DateTime.BaseDatePeriod);

            var season = ts_DataSeason_C.GetSeasonFromDate(activity.Date);
            var period = season == null ? new Zeitraum(activity.Date) : season.Period;

            return new ProductionConverter(activity.Production, period);
        }

        /// <summary>
        /// Only PerformancesBg rows carry an activity; null and every other row type get an
        /// EmptyConverter.
        /// </summary>
        private static IConverter GetActivityConverter([CanBeNull] IPerformanceBudgetRow row)
        {
            if (!(row is PerformancesBg activity))
                return new EmptyConverter();

            return new ActivityConverter(activity.Activity);
        }
    }
}
