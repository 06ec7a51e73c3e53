using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// The amounts of one fee by part.
    /// </summary>
    public class FeeParts
    {
        private readonly Dictionary<FeeValuePart, double> m_values = new Dictionary<FeeValuePart, double>();

        public double this[FeeValuePart part]
        {
            get => m_values.TryGetValue(part, out var value) ? value : 0d;
            set => m_values[part] = value;
        }

        /// <summary>
        /// The sum of the parts whose flags are set in part.
        /// </summary>
        public double GetValue(FeeValuePart part)
        {
            return m_values.Where(v => (part & v.Key) == v.Key).Sum(v => v.Value);
        }
    }
}
