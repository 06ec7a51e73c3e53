/*
 * Supplies the plan settings editor with field names, and lets it edit and describe the settings
 * of a column content's converter field. GetAvailableFields lists names by plan type. EditSettings
 * and GetSettingsDescription both look up the field's settings type through the converter and turn
 * the stored settings string into an object with the resolved serializer service. EditSettings
 * then edits that object in a property grid and writes it back as a string, while
 * GetSettingsDescription renders its values as text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Core.Forms.Plan
{
    /// <summary>
    /// The fields of the data a plan type lists: for the order export profiles the order's values and the payment
    /// status's name and export code.
    /// </summary>
    public class PlanSettingsService : IPlanSettingsService
    {
        public IList<string> GetAvailableFields(ts_DataPlanLayout plan)
        {
            switch (plan.PlanArt)
            {
                case ts_DataPlanLayout.PlanLayoutType.Export_Order:
                case ts_DataPlanLayout.PlanLayoutType.Export_OrderGroup:
                    // A writable property of a value type or string, such as an int, is listed; a
                    // read-only property or one of a class type is left out. The two payment
                    // status paths are appended in every case.
                    return typeof(ts_DataOrder).GetProperties()
                                               .Where(p => p.CanWrite && (p.PropertyType.IsValueType || p.PropertyType == typeof(string)))
                                               .Select(p => p.Name)
                                               .Concat(new[] { "PaymentStatus.Name", "PaymentStatus.ExportCode" })
                                               .ToList();
                default:
                    return new List<string>();
            }
        }

        public bool EditSettings(ts_DataPlanColumnContent content, IConverter converter)
        {
            // The type is null when the converter is not a field converter, the path names no
            // field, or the field has no settings type; nothing is edited then.
            var type = (converter as IFieldConverter)?.GetConverterField(content.ContentPath)?.SettingsType;
            if (type == null)
                return false;
            var serializer = Dependency.Resolve<IConverterFieldSettingsSerializerService>();
            var settings = serializer.GetSettingsObject(content.ConverterSettings, type);
            using (var form = new Form { Text = content.ContentPath, Width = 400, Height = 400, StartPosition = FormStartPosition.CenterParent })
            {
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                // The grid edits the inner Settings of a field setting wrapper, or else the object
                // itself; the outer object is serialized afterwards in both cases.
                form.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = (settings as IConverterFieldSetting)?.Settings ?? settings });
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
            }
            // Reached only on OK; cancelling or closing the form leaves ConverterSettings
            // unchanged.
            content.ConverterSettings = serializer.GetSettingsString(settings, type);
            return true;
        }

        /// <summary>
        /// The set values of the field's settings, "name: value" separated by "; ".
        /// </summary>
        public string GetSettingsDescription(ts_DataPlanColumnContent content, IConverter converter)
        {
            var type = (converter as IFieldConverter)?.GetConverterField(content.ContentPath)?.SettingsType;
            if (type == null || string.IsNullOrEmpty(content.ConverterSettings))
                return string.Empty;
            var settings = Dependency.Resolve<IConverterFieldSettingsSerializerService>().GetSettingsObject(content.ConverterSettings, type);
            var inner = (settings as IConverterFieldSetting)?.Settings ?? settings;
            return string.Join("; ", TypeDescriptor.GetProperties(inner).Cast<PropertyDescriptor>()
                                                   .Where(p => p.IsBrowsable && p.GetValue(inner) != null)
                                                   .Select(p => p.DisplayName + ": " + p.Converter.ConvertToString(p.GetValue(inner))));
        }
    }
}
