/*
 * Exposes a period's start and end under the prefix "Period." as date texts, using lowercase,
 * case-sensitive field names.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
    public class PeriodConverter : ConverterBase<Zeitraum>
    {
        /// <summary>
        /// DynamicConverterField always passes a null format, so both lambdas fall back to the
        /// short date pattern "d".
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[]
        {
            new DynamicConverterField<Zeitraum>("start", "Start", (m, s) => m.Start.ToString(string.IsNullOrEmpty(s) ? "d" : s)),
            new DynamicConverterField<Zeitraum>("end", "End", (m, s) => m.End.ToString(string.IsNullOrEmpty(s) ? "d" : s)),
        }.ToDictionary(f => f.Name, f => f);

        public PeriodConverter(Zeitraum data)
            : base(data)
        {
        }

        public override string FieldNamePrefix => "Period.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;
    }
}
