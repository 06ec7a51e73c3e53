/*
 * Formats the summed production costs of a performance budget row as a column value. GetValue
 * takes the set of cost types from the column's PerformanceBudgetRapportCostColumnSettings and
 * passes it to GetCostsSum.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Budget.PerformanceBudgetRapport
{
    public class CostsConverterField : ConverterFieldBase<IPerformanceBudgetRow>
    {
        public CostsConverterField(string name, [LocalizationRequired] string description)
        {
            Name = name;
            Description = description;
        }

        public override string Name { get; }

        public override Type SettingsType => typeof(PerformanceBudgetRapportCostColumnSettings);

        public override string GetValue(IPerformanceBudgetRow data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            HashSet<ts_DataProductionCostType> costTypes = null;
            // If the parameter is any other settings type, costTypes stays null and is passed on
            // as null.
            if (parameter is PerformanceBudgetRapportCostColumnSettings settingsParameter)
            {
                costTypes = settingsParameter.XmlSetting.ProductionCostTypes;
            }
            // "N2" gives two decimals and group separators in the current culture, e.g. 1234.5
            // becomes "1,234.50" under en-US.
            return data.GetCostsSum(costTypes).ToString("N2");
        }

        public override string Description { get; }
    }
}
