/*
 * Defines the order import fields. OrderNumberField identifies an existing order by its number and
 * never writes it. OrderPayedAmountField parses a number and adds it to the order's PayedAmount.
 * Its format and culture come from an optional NumberValueParameter set through Configure.
 */
using Jalbeno.Core.Commands;
using Jalbeno.Core.Import;
using System;
using System.Collections.Generic;
using System.Globalization;
using Jalbeno.Framework.Annotations;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Import;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Order.Import
{
    public abstract class OrderImportField : ImportField<ts_DataOrder>
    {
        protected OrderImportField()
        {
        }
    }

    class OrderNumberField : OrderImportField, IIdentityField<ts_DataOrder>
    {
        public override string ImportFieldId
        {
            get { return "ORDER_NUMBER"; }
        }

        /// <summary>
        /// Intentionally empty: the order number serves only to find an order through Matches and
        /// is never overwritten by an import.
        /// </summary>
        public override void SetValue(ts_DataOrder data, string value, IDictionary<string, object> dataCache)
        {
        }

        public override string GetCurrentValue(ts_DataOrder data)
        {
            return data.OrderNumber;
        }

        #region Implementation of IIdentityField

        public string FieldId
        {
            get { return ImportFieldId; }
        }

        public bool Matches(ts_DataOrder data, string value)
        {
            // An empty import value, or an order without a number, never matches. Otherwise both
            // sides are trimmed and compared case-insensitively, so " A-12 " matches "a-12".
            if (string.IsNullOrEmpty(value))
                return false;
            if (string.IsNullOrEmpty(data.OrderNumber))
                return false;
            return string.Equals(data.OrderNumber.Trim(), value.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        #endregion Implementation of IIdentityField
    }

    [ImportFieldConfigurationType(typeof(NumberValueParameter))]
    public class OrderPayedAmountField : OrderImportField, IConfigurable<object>
    {
        [CanBeNull]
        private NumberValueParameter m_parameter;

        public override string ImportFieldId
        {
            get { return "ORDER_PAYEDAMOUNT"; }
        }
        public override void SetValue(ts_DataOrder data, string value, IDictionary<string, object> dataCache)
        {
            // A null or empty value adds 0, leaving the amount unchanged. Text that does not parse
            // throws a FormatException from double.Parse.
            var dValue = 0.0d;
            if (!string.IsNullOrEmpty(value))
                dValue = double.Parse(value, NumberStyles.Number, m_parameter?.Culture);
            // Adds rather than assigns: PayedAmount 100 plus value "25.5" gives 125.5, so
            // importing the same row twice counts it twice.
            data.PayedAmount += dValue;
        }

        [CanBeNull]
        public override string GetCurrentValue(ts_DataOrder data)
        {
            var value = data.PayedAmount;
            // With no parameter, the null format and culture give the general format in the
            // current culture.
            return value.ToString(m_parameter?.Format, m_parameter?.Culture);
        }

        /// <summary>
        /// Liefert einen Wert, ob das Datenreihen-Feld leer ist.
        /// </summary>
        /// <param name="data">dataBelow-Objekt.</param>
        /// <returns>Gibt an, ob die Datenreihe leer ist.</returns>
        public override bool IsCurrentlyEmpty(ts_DataOrder data)
        {
            // Die Summenfelder dürfen kein "leer" signalisieren, da sie auch bereits vorhandene Belegungen aufzuaddieren haben!
            return false;
        }

        #region Configuration

        public void Configure(object configuration)
        {
            // A configuration object that is not a NumberValueParameter throws
            // InvalidCastException; a null configuration resets to the culture defaults.
            m_parameter = (NumberValueParameter) configuration;
        }

        #endregion Configuration
    }
}
