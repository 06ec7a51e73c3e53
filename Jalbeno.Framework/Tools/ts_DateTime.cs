using System;

namespace Jalbeno.Framework.Tools
{
    public static class ts_DateTime
    {
        /// <summary>
        /// The widest period dates are chosen from.
        /// </summary>
        public static Zeitraum BaseDatePeriod => new Zeitraum(new DateTime(1900, 1, 1), new DateTime(2099, 12, 31));
    }
}
