/*
 * Formats a fee taken from a budget row as a column value. A delegate maps the converted item of
 * type T to that row, and the column's fee settings choose which part of the fee GetFee returns.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Budget.PerformanceBudgetRapport
{
    public partial class DynamicFeesConverterField<T> : ConverterFieldBase<T>
    {
        private readonly string m_name;
        /// <summary>
        /// May be null; GetValue then returns an empty string.
        /// </summary>
        [CanBeNull]
        private readonly Func<T, IPerformanceBudgetRow> m_activityFunc;
        private readonly string m_description;

        public override string Name => m_name;
        public override Type SettingsType => typeof(PerformanceBudgetRapportFeeColumnSettings);
        public override string Description => m_description;

        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            var budget = m_activityFunc?.Invoke(data);
            // An empty string comes back in three cases: the delegate is null, it yields null, or
            // the parameter is not fee settings.
            if (budget != null)
            {
                if (parameter is PerformanceBudgetRapportFeeColumnSettings settingsParameter)
                {
                    // Each filter in the XML settings goes to GetFee, and the result is cast to
                    // double and formatted with two decimals.
                    return ((double)budget.GetFee(settingsParameter.XmlSetting.Output, settingsParameter.XmlSetting.RoleTypeCategoryGroups,
                        settingsParameter.XmlSetting.CostTypes, settingsParameter.XmlSetting.OwnerGroups, 
                        settingsParameter.XmlSetting.FeeValuePart)).ToString("N2");
                }
            }

            return string.Empty;
        }
    }
}
