using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Order.Properties;

namespace Jalbeno.Order.Export
{
    /// <summary>
    /// Writes the orders of the profile's order status to its delimited file, one row per order and one value per
    /// profile column, then sets those orders to the profile's new status.
    /// </summary>
    public static class OrderExportPlanGenerator
    {
        public static bool Export(ts_DataOrderExportPlan plan, out string message)
        {
            var settings = plan.PlanSettings;
            var oldStatus = settings.OldOrderStatus;
            if (oldStatus == null)
            {
                message = Resources.OrderExportPlanGenerator_NoStatus;
                return false;
            }
            if (string.IsNullOrEmpty(settings.OutputPath))
            {
                message = Resources.OrderExportPlanGenerator_NoOutputPath;
                return false;
            }

            var orders = new ts_DataOrder_C(ts_evt.aktConnection, new OrderFilter { OrderApprovalStatus = new List<ts_DataOrderApprovalStatus> { oldStatus } });
            try
            {
                File.WriteAllText(settings.OutputPath, GetText(plan, orders), Encoding.UTF8);
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                message = exception.Message;
                return false;
            }

            var newStatus = settings.NewOrderStatus;
            if (newStatus != null)
            {
                foreach (var order in orders)
                {
                    order.OrderApprovalStatusId = newStatus.OrderApprovalStatusId;
                    order.Save();
                }
            }
            message = string.Format(Resources.OrderExportPlanGenerator_Exported, orders.Count, settings.OutputPath);
            return true;
        }

        /// <summary>
        /// The file's text: the profile's columns of each order, separated by its separators.
        /// </summary>
        public static string GetText(ts_DataPlanLayout plan, IEnumerable<ts_DataOrder> orders)
        {
            var settings = ((ts_DataOrderExportPlan)plan).PlanSettings;
            var columnSeparator = Regex.Unescape(settings.ColumnSeparator ?? string.Empty);
            var rowSeparator = Regex.Unescape(settings.RowSeparator ?? string.Empty);
            var text = new StringBuilder();
            foreach (var order in orders)
            {
                text.Append(string.Join(columnSeparator, plan.PlanColumns.Select(c => Delimit(GetValue(order, c.FieldName), settings, columnSeparator, rowSeparator))));
                text.Append(rowSeparator);
            }
            return text.ToString();
        }

        /// <summary>
        /// Puts the value between value delimiters when the profile always delimits or the value holds a separator or
        /// the delimiter; a delimiter in the value is doubled.
        /// </summary>
        private static string Delimit(string value, OrderExportPlanSettings settings, string columnSeparator, string rowSeparator)
        {
            var delimiter = settings.ValueDelimiter;
            if (string.IsNullOrEmpty(delimiter))
                return value;
            bool needed = settings.AlwaysDelimit
                          || value.Contains(delimiter)
                          || (columnSeparator.Length > 0 && value.Contains(columnSeparator))
                          || (rowSeparator.Length > 0 && value.Contains(rowSeparator));
            return needed ? delimiter + value.Replace(delimiter, delimiter + delimiter) + delimiter : value;
        }

        /// <summary>
        /// The value of a property path such as "PaymentStatus.Name", in the current culture; empty for null.
        /// </summary>
        private static string GetValue(object data, string fieldName)
        {
            foreach (var name in (fieldName ?? string.Empty).Split('.'))
            {
                if (data == null)
                    break;
                var property = data.GetType().GetProperty(name) ?? throw new InvalidOperationException("Unknown order field " + fieldName);
                data = property.GetValue(data);
            }
            return data is IFormattable formattable ? formattable.ToString(null, CultureInfo.CurrentCulture) : data?.ToString() ?? string.Empty;
        }
    }
}
