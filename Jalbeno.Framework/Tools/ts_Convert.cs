using System;

namespace Jalbeno.Framework.Tools
{
    public static class ts_Convert
    {
        /// <summary>
        /// Hours as whole minutes, e.g. 7.5 gives 450.
        /// </summary>
        public static int Hour2Int(double hours)
        {
            return (int)Math.Round(hours * 60);
        }
    }
}
