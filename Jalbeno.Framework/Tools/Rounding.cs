using System;
using Jalbeno.Framework.Tools.Extensions;

namespace Jalbeno.Framework.Tools
{
    public static class Rounding
    {
        /// <summary>
        /// Minutes as hours, rounded to steps of the given minutes: 215 minutes in steps of 15 up give 3.75.
        /// </summary>
        public static double RoundMinutesToHours(double minutes, int stepMinutes, Round round)
        {
            var steps = minutes / stepMinutes;
            switch (round)
            {
                case Round.Up:
                    steps = Math.Ceiling(steps);
                    break;
                case Round.Down:
                    steps = Math.Floor(steps);
                    break;
                default:
                    steps = Math.Round(steps, MidpointRounding.AwayFromZero);
                    break;
            }
            return steps * stepMinutes / 60d;
        }
    }
}
