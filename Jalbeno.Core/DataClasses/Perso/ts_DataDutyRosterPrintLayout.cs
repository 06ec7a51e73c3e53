/*
 * Holds the duty roster's print layout settings as a nested class, which sets how many columns
 * each day takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Extensions;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataDutyRosterPrintLayout
    {
        /// <summary>
        /// The print layout: how many columns a day takes.
        /// </summary>
        public class RosterPrintLayoutSettings
        {
            /// <summary>
            /// Starts at 1, so a layout that never sets it gives each day one column.
            /// </summary>
            public int ColsPerDay { get; set; } = 1;
        }
    }
}
