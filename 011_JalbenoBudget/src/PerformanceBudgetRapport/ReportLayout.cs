/*
 * Builds the default column layouts of the performance budget report, one per report type.
 * GetDefaultColumns picks a builder by type, and each builder puts the shared activity columns
 * from GetActivityCols ahead of its own columns and merges them with Union. Every column comes
 * from GetColumn, which creates a new plan column through the data cache holding one content entry
 * bound to a data path. Its longer overload also stores converter settings, serialized by a
 * service resolved from the dependency container. Sort values set column order, width values set
 * column size, and each call returns newly created column objects.
 */
namespace Jalbeno.Budget.PerformanceBudgetRapport
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Core.FieldConverter.ConverterFields;
    using Core.FieldConverter.ConverterFieldSettings;
    using Core.Forms.Plan;
    using DataClasses;
    using DataClasses.Dispo;
    using DataClasses.Global;
    using DataClasses.Personal;
    using DataClasses.Plan;
    using Dispo.Cast;
    using Framework.Annotations;
    using Framework.Extensions;
    using Framework.Converter.Interfaces;

    /// <summary>
    /// Standard Layouts, die vom Controller beschrieben werden
    /// </summary>
    public static class ReportLayout
    {
        /// <summary>
        /// Maps the report type to its builder. Any value other than Costs, Profit or
        /// ProfitByMiddleCase falls to the default case and raises ArgumentOutOfRangeException, so
        /// a new report type needs its own case here.
        /// </summary>
        public static IList<ts_DataPlanColumn> GetDefaultColumns(ReportType type)
        {
            switch (type)
            {
                case ReportType.Costs:
                    return GetDefaultCostCols();

                case ReportType.Profit:
                    return GetDefaultProfitCols();

                case ReportType.ProfitByMiddleCase:
                    return GetDefaultProfitByMiddleCaseCols();

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Gibt die Standardspaltenlayouts für den Plan 
        /// </summary>
        public static List<ts_DataPlanColumn> GetDefaultProfitCols()
        {
            // Four result columns with sort 10 to 40 and width 20 each. The three amount columns
            // use the standard "N2" number format (group separators, two decimals). The percent
            // column is built without converter settings.
            var cols = new List<ts_DataPlanColumn>
            {
                GetColumn(PerformanceBudgetRowConverter.IncomeActual, Properties.Resources.PerformanceCostsIncomeRapport_ColumnIncomeActual_Caption, 10, 20, new DynamicNumberConverterFieldSettings {XmlSetting = new  Framework.Tools.NumberValueParameter {Format = "N2" } }, typeof(DynamicNumberConverterFieldSettings)),
                GetColumn(PerformanceBudgetRowConverter.TotalCosts, Properties.Resources.PerformanceCostsIncomeRapport_ColumnTotalCosts_Caption, 20, 20, new DynamicNumberConverterFieldSettings {XmlSetting = new  Framework.Tools.NumberValueParameter {Format = "N2" } }, typeof(DynamicNumberConverterFieldSettings)),
                GetColumn(PerformanceBudgetRowConverter.MarginIncomeActual, Properties.Resources.PerformanceCostsIncomeRapport_ColumnDiff_Caption, 30, 20, new DynamicNumberConverterFieldSettings {XmlSetting = new  Framework.Tools.NumberValueParameter {Format = "N2" } }, typeof(DynamicNumberConverterFieldSettings)),
                GetColumn(PerformanceBudgetRowConverter.MarginIncomeActualPercent, Properties.Resources.PerformanceCostsIncomeRapport_ColumnAmoutOfCoverage_Caption, 40, 20),
            };

            // Activity columns are taken first, then these four. Union skips any column that
            // compares equal to one already taken, under the column type's own equality.
            return GetActivityCols().Union(cols).ToList();
        }

        /// <summary>
        /// Creates the column and its content through the data cache's factory, binds the content
        /// to the given data path and adds it to the column's layout.
        /// </summary>
        private static ts_DataPlanColumn GetColumn(string field, string caption, int sort, int width)
        {
            var col = ts_evt.DataCache.GetDataNew<ts_DataPlanColumn_C, ts_DataPlanColumn>();
            var content = ts_evt.DataCache.GetDataNew<ts_DataPlanColumnContent_C, ts_DataPlanColumnContent>();
            content.ContentPath = field;
            col.ColumnCaption = caption;
            col.ColumnWidth = width;
            col.Sort = sort;
            // The settings overload below writes to Layout[0], so it relies on this content being
            // the first layout entry.
            col.Layout.Add(content);
            return col;
        }

        /// <summary>
        /// Builds the column through the short overload, then stores the converter settings on its
        /// first layout content as a string. The type argument goes to the serializer together with
        /// the settings object, so both must describe the same settings class.
        /// </summary>
        private static ts_DataPlanColumn GetColumn(string field, [LocalizationRequired] string caption, int sort, int width, IConverterFieldSetting settings, Type type)
        {
            // The serializer is resolved from the container on every call, so the container must
            // be able to resolve it before any layout with converter settings is built.
            var setting = Core.InversionOfControl.Dependency.Resolve<IConverterFieldSettingsSerializerService>();
            var col = GetColumn(field, caption, sort, width);
            col.Layout[0].ConverterSettings = setting.GetSettingsString(settings, type);
            return col;
        }


        /// <summary>
        /// Gibt die Standardspaltenlayouts für den Plan 
        /// </summary>
        public static List<ts_DataPlanColumn> GetDefaultProfitByMiddleCaseCols()
        {
            // Same shape and sort values as the profit layout, but bound to the middle-case income
            // and margin fields. Total costs stays the same shared field in both layouts.
            var cols = new List<ts_DataPlanColumn>
            {
                GetColumn(PerformanceBudgetRowConverter.IncomeMiddleCase, Properties.Resources.PerformanceCostsIncomeRapport_ColumnMiddleCase_Caption, 10, 20, new DynamicNumberConverterFieldSettings {XmlSetting = new  Framework.Tools.NumberValueParameter {Format = "N2" } }, typeof(DynamicNumberConverterFieldSettings)),
                GetColumn(PerformanceBudgetRowConverter.TotalCosts, Properties.Resources.PerformanceCostsIncomeRapport_ColumnTotalCosts_Caption, 20, 20, new DynamicNumberConverterFieldSettings {XmlSetting = new  Framework.Tools.NumberValueParameter {Format = "N2" } }, typeof(DynamicNumberConverterFieldSettings)),
                GetColumn(PerformanceBudgetRowConverter.MarginIncomeMiddleCase, Properties.Resources.PerformanceCostsIncomeRapport_ColumnDiff_Caption, 30, 20, new DynamicNumberConverterFieldSettings {XmlSetting = new  Framework.Tools.NumberValueParameter {Format = "N2" } }, typeof(DynamicNumberConverterFieldSettings)),
                GetColumn(PerformanceBudgetRowConverter.MarginIncomeMiddleCasePercent, Properties.Resources.PerformanceCostsIncomeRapport_ColumnAmoutOfCoverage_Caption, 40, 20),
            };

            return GetActivityCols().Union(cols).ToList();
        }


        /// <summary>
        /// Eight columns describing each activity row, sorted 10 to 80. Their widths add up to 112
        /// (7+17+7+15+20+25+12+9). Only the two date columns carry converter settings.
        /// </summary>
        public static List<ts_DataPlanColumn> GetActivityCols()
        {
            // "date" is bound twice: once with the custom "ddd" format for the abbreviated weekday
            // name, and once with the standard "d" short date pattern. The same value therefore
            // fills two adjacent columns.
            var cols = new List<ts_DataPlanColumn>
            {
                GetColumn("date", Properties.Resources.PerformanceCostsIncomeRapport_Document_ColumnDay_Caption, 10, 7, new DynamicDateTimeConverterFieldSetting {XmlSetting = new DynamicDateTimeConverterFieldInnerSetting {DateTimeFormat = "ddd" } }, typeof(DynamicDateTimeConverterFieldSetting)),
                GetColumn("date", Properties.Resources.PerformanceCostsIncomeRapport_Document_ColumnDate_Caption, 20, 17, new DynamicDateTimeConverterFieldSetting {XmlSetting = new DynamicDateTimeConverterFieldInnerSetting {DateTimeFormat = "d" } }, typeof(DynamicDateTimeConverterFieldSetting)),
                GetColumn("activity.start", Properties.Resources.PerformanceCostsIncomeRapport_Document_ColumnTime_Caption, 30, 7),
                GetColumn("production.genre", Properties.Resources.PerformanceCostsIncomeRapport_Document_ColumnGenre_Caption, 40, 15),
                GetColumn("rowType", Properties.Resources.PerformanceCostsIncomeRapport_Document_ColumnActivityType_Caption, 50, 20),
                GetColumn("production.title", Properties.Resources.PerformanceCostsIncomeRapport_Document_ColumnPerformance_Caption, 60, 25),
                GetColumn("activity.stage.shortName", Properties.Resources.PerformanceCostsIncomeRapport_Document_ColumnStage_Caption, 70, 12),
                GetColumn("activity.priceGroup", Properties.Resources.PerformanceCostsIncomeRapport_Document_ColumnPrice_Caption, 80, 9),
            };

            return cols;
        }

        /// <summary>
        /// Gibt die Standardspaltenlayouts für den Plan 
        /// </summary>
        public static List<ts_DataPlanColumn> GetDefaultCostCols()
        {
            // Collects the ids of owner groups whose module is ProductionOfferingBudget or
            // RolePlanningTher. The list is read once per call and passed unchanged to every fee
            // column below.
            var ownerGroupIds = ts_evt.BasicCache
                .GetData_C<DataClasses.Security.ts_DataOwnerGroup_C>(ts_BasicData.MediaOwnerGroup)
                .Where(n => n.Modul.EqualsAny(ts_Module.ProductionOfferingBudget, ts_Module.RolePlanningTher)).Select(n => n.OwnerGroupId).ToList();
            // Cost columns use sort 110 to 200, so they follow the activity columns at 10 to 80.
            // The seven "fees" columns share one data path and differ only in their fee settings:
            // cast or non-cast roles, which cost types, which role category groups, and which
            // FeeValuePart (RoundedWithoutVat, Sozialversicherung or Deputatsabgabe). The non-cast
            // column passes an empty cost type list. The last column, "costsSumFromColumns", gets
            // no converter settings.
            var cols = new List<ts_DataPlanColumn>
            {
                GetColumn("fees", Properties.Resources.PerformanceCostsIncomeRapport_ColumnGuestActorFee_Caption, 110, 17, new PerformanceBudgetRapportFeeColumnSettings { Settings = new PerformanceBudgetRapportFeeColumnInnerSettings(FeeOutput.CastRoles, PerformancesBg.GuestFeeTypes, ts_DataRoleType.RoleTypeCategoryGroups.Cast | ts_DataRoleType.RoleTypeCategoryGroups.Guest, ownerGroupIds, FeeValuePart.RoundedWithoutVat ) }, typeof(PerformanceBudgetRapportFeeColumnSettings )),
                GetColumn("fees", Properties.Resources.PerformanceCostsIncomeRapport_ColumnGuestLeadingFee_Caption, 120, 17, new PerformanceBudgetRapportFeeColumnSettings { Settings = new PerformanceBudgetRapportFeeColumnInnerSettings(FeeOutput.CastRoles, PerformancesBg.GuestFeeTypes, ts_DataRoleType.RoleTypeCategoryGroups.Leading, ownerGroupIds, FeeValuePart.RoundedWithoutVat ) }, typeof(PerformanceBudgetRapportFeeColumnSettings )),
                GetColumn("fees", Properties.Resources.PerformanceCostsIncomeRapport_ColumnGuestNN_Caption, 130, 17, new PerformanceBudgetRapportFeeColumnSettings { Settings = new PerformanceBudgetRapportFeeColumnInnerSettings(FeeOutput.NonCastRoles, new List<MaturityCostType>(), ts_DataRoleType.RoleTypeCategoryGroups.None, ownerGroupIds, FeeValuePart.RoundedWithoutVat ) }, typeof(PerformanceBudgetRapportFeeColumnSettings )),
                GetColumn("fees", Properties.Resources.PerformanceCostsIncomeRapport_ColumnGuestCharges_Caption, 140, 17, new PerformanceBudgetRapportFeeColumnSettings { Settings = new PerformanceBudgetRapportFeeColumnInnerSettings(FeeOutput.CastRoles, PerformancesBg.ChargeType, ts_DataRoleType.RoleTypeCategoryGroups.None, ownerGroupIds, FeeValuePart.RoundedWithoutVat ) }, typeof(PerformanceBudgetRapportFeeColumnSettings )),
                GetColumn("fees", Properties.Resources.PerformanceCostsIncomeRapport_ColumnSocialCosts_Caption, 150, 17, new PerformanceBudgetRapportFeeColumnSettings { Settings = new PerformanceBudgetRapportFeeColumnInnerSettings(FeeOutput.CastRoles, PerformancesBg.GuestFeeTypes, ts_DataRoleType.RoleTypeCategoryGroups.None, ownerGroupIds, FeeValuePart.Sozialversicherung ) }, typeof(PerformanceBudgetRapportFeeColumnSettings )),
                GetColumn("fees", Properties.Resources.PerformanceCostsIncomeRapport_ColumnAgencyCosts_Caption, 160, 17, new PerformanceBudgetRapportFeeColumnSettings { Settings = new PerformanceBudgetRapportFeeColumnInnerSettings(FeeOutput.CastRoles, PerformancesBg.GuestFeeTypes, ts_DataRoleType.RoleTypeCategoryGroups.None, ownerGroupIds, FeeValuePart.Deputatsabgabe ) }, typeof(PerformanceBudgetRapportFeeColumnSettings )),
                GetColumn("fees", Properties.Resources.PerformanceCostsIncomeRapport_ColumnEnsembleBonusFee_Caption, 170, 17, new PerformanceBudgetRapportFeeColumnSettings { Settings = new PerformanceBudgetRapportFeeColumnInnerSettings(FeeOutput.CastRoles, new List<MaturityCostType> { MaturityCostType.EnsembleBonus }, ts_DataRoleType.RoleTypeCategoryGroups.None, ownerGroupIds, FeeValuePart.RoundedWithoutVat ) }, typeof(PerformanceBudgetRapportFeeColumnSettings )),
                GetColumn(PerformanceBudgetRowConverter.RoyaltyCosts, Properties.Resources.PerformanceCostsIncomeRapport_ColumnRoyaltyCosts_Caption, 180, 17, new DynamicNumberConverterFieldSettings {XmlSetting = new  Framework.Tools.NumberValueParameter {Format = "N2" } }, typeof(DynamicNumberConverterFieldSettings)),
                GetColumn(PerformanceBudgetRowConverter.Costs, Properties.Resources.PerformanceCostsIncomeRapport_ColumnExtraCosts_Caption, 190, 17, new DynamicNumberConverterFieldSettings {XmlSetting = new  Framework.Tools.NumberValueParameter {Format = "N2" } }, typeof(DynamicNumberConverterFieldSettings)),
                GetColumn("costsSumFromColumns", Properties.Resources.PerformanceCostsIncomeRapport_Sum, 200, 17),
            };

            // Activity columns come first, then the ten cost columns, merged with Union as in the
            // profit layouts.
            return GetActivityCols().Union(cols).ToList();
        }
    }
}
