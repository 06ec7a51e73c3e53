using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// A daily period in which shifts begin; its times lie on the first day of the calendar.
    /// </summary>
    public class ShiftBeginPeriod
    {
        public ShiftBeginPeriod(Zeitraum period)
        {
            Period = period;
        }

        public Zeitraum Period { get; }

        public bool Contains(DateTime time)
        {
            return Period.Start.TimeOfDay <= time.TimeOfDay && time.TimeOfDay <= Period.End.TimeOfDay;
        }

        public override string ToString() => Period.Start.ToString("HH:mm") + "-" + Period.End.ToString("HH:mm");
    }
}
