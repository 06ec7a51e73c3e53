/*
 * Exposes three activity fields to the converter framework through one shared lookup that ignores
 * case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// The fields of an activity: its start time, stage and price group.
    /// </summary>
    public class ActivityConverter : ConverterBase<ts_DataActivity>
    {
        /// <summary>
        /// Built once for all instances; keys ignore case, so "START" finds the start field, and a
        /// duplicate name would throw when the type is first used. Start uses the culture's short
        /// time pattern, e.g. 14:30 in a 24-hour culture.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> ConverterFields =
            new List<IConverterField>
            {
                new DynamicStringConverterField<ts_DataActivity>("start", "Start", a => a?.Start.ToString("t")),
                new DynamicStringConverterField<ts_DataActivity>("stage.shortName", "Stage", a => a?.Stage?.ShortName),
                new DynamicStringConverterField<ts_DataActivity>("priceGroup", "Price group", a => a?.EffectivPriceCategory?.ToString()),
            }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Wraps the single activity; each getter returns null when the activity, its stage or its
        /// price category is null.
        /// </summary>
        public ActivityConverter(ts_DataActivity activity) : base(activity)
        {
        }

        public override Dictionary<string, IConverterField> Fields => ConverterFields;
    }
}
