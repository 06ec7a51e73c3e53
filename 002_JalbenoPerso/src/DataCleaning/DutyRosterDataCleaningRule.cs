/*
 * Cleans old duty roster data by running the stored procedure ClearOldDutyRosterData through the
 * generic stored-procedure rule base class, which takes the procedure name and the parameter list
 * from this class. The parameter list turns the rule's settings and the caller's infoOnly flag
 * into four typed SQL parameters. The settings class is XML-serializable and has validation
 * attributes that bound the end date and reject a negative month count.
 */
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;
using Jalbeno.Core.DataCleaning;
using DataAnnotations_ComponentModel = System.ComponentModel.DataAnnotations;
using ts_DataDataAnnotation = Jalbeno.DataClasses.DataAnnotations;

namespace Jalbeno.Perso.DataCleaning
{
    /// <summary>
    /// Data cleaning rule for duty roster data
    /// </summary>
    public class DutyRosterDataCleaningRule : StoredProcedureDataCleaningRule<DutyRosterDataCleaningRuleSettings>
    {
        public override string Id => "DutyRosterCleaningRule";

        /// <summary>
        /// The settings control is given as an assembly-qualified type name string, so the compiler
        /// will not catch a renamed or moved control type.
        /// </summary>
        public override string SettingsControlTypeName => "Jalbeno.Perso.Forms.DataCleaning.DutyRosterDataCleaningRuleSettingsControl, TS_Perso.Forms";

        public override string Name => Properties.Resources.DutyRosterDataCleaningRule_Name;

        public override int OrderIndex => 10;

        protected override string StoredProcedureName => "ClearOldDutyRosterData";

        /// <summary>
        /// Builds four parameters in a fixed order. The stored procedure binds them by name, so
        /// each name must match the procedure's own parameter name. infoOnly comes from the caller,
        /// not from the settings.
        /// </summary>
        protected override SqlParameter[] GetStoredProcedureParameters(DutyRosterDataCleaningRuleSettings settings, bool infoOnly)
        {
            var endDateParameter = new SqlParameter("@enddate", SqlDbType.DateTime)
            {
                Value = settings.EndDate
            };
            var expiredMonthsParameter = new SqlParameter("@monthclosedfor", SqlDbType.Int)
            {
                Value = settings.ExpiredMonths
            };
            var yearClosedParamter = new SqlParameter("@YearClosed", SqlDbType.Bit)
            {
                Value = settings.YearClosed
            };
            var infoOnlyParameter = new SqlParameter("@infoOnly", SqlDbType.Bit)
            {
                Value = infoOnly
            };
            SqlParameter[] parameters = {endDateParameter, expiredMonthsParameter, yearClosedParamter, infoOnlyParameter};
            return parameters;
        }
    }

    [XmlRoot]
    public class DutyRosterDataCleaningRuleSettings
    {
        /// <summary>
        /// Both date bounds are written as text in the yyyy-MM-dd format given as the third
        /// argument.
        /// </summary>
        [ts_DataDataAnnotation.DateRange("1900-01-01", "3000-12-31", "yyyy-MM-dd")]
        public System.DateTime EndDate { get; set; }

        /// <summary>
        /// The lower bound of 0 makes a negative month count fail validation. The error text comes
        /// from the resource named here.
        /// </summary>
        [DataAnnotations_ComponentModel.Range(0, int.MaxValue,
            ErrorMessageResourceType = typeof(Properties.Resources),
            ErrorMessageResourceName = nameof(Properties.Resources.DutyRosterDataCleaningRuleSettings_ExpiredMonths_RangeValidation))]
        public int ExpiredMonths { get; set; }

        public bool YearClosed { get; set; }
    }
}
