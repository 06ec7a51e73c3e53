/*
 * Exposes a production's title and genre name as string fields whose names are matched
 * case-insensitively. A null production or genre yields an empty text. The period given with the
 * record is kept in Period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// The fields of a production seen over a period.
    /// </summary>
    public class ProductionConverter : ConverterBase<ts_DataProduction>
    {
        /// <summary>
        /// The OrdinalIgnoreCase comparer lets "Title" and "TITLE" find the "title" field. With no
        /// prefix override, paths are looked up as given.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> ConverterFields =
            new List<IConverterField>
            {
                new DynamicStringConverterField<ts_DataProduction>("title", "Title", p => p?.Title),
                new DynamicStringConverterField<ts_DataProduction>("genre", "Genre", p => p?.Genre?.Name),
            }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        public ProductionConverter(ts_DataProduction production, Zeitraum period) : base(production)
        {
            Period = period;
        }

        public Zeitraum Period { get; }

        public override Dictionary<string, IConverterField> Fields => ConverterFields;
    }
}
