/*
 * Wraps one ts_AuffStatus value that the constructor sets and that stays fixed afterwards.
 */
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
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The planning status of an activity.
    /// </summary>
    public class ts_DataActivityStatus
    {
        public ts_DataActivityStatus(ts_AuffStatus statusType)
        {
            StatusType = statusType;
        }

        /// <summary>
        /// There is no setter, so a different status needs a new instance.
        /// </summary>
        public ts_AuffStatus StatusType { get; }
    }
}
