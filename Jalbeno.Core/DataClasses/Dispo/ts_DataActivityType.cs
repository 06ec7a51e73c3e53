/*
 * Maps an activity type row, with names for display, a flag set of base categories and colours
 * stored as ARGB integers. Equals and GetHashCode go by ActivityTypeId alone, so two instances of
 * the same row match in lists, sets and dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.DataClasses.Dispo
{
    [Table("ts_activitytype", "activitytypeid")]
    public class ts_DataActivityType : ts_DataObject
    {
        public int ActivityTypeId { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public ts_DataActivityType_C.ts_BaseCategorys BaseCategory { get; set; }
        public bool IsInternal { get; set; }

        /// <summary>
        /// Performances and final rehearsals.
        /// </summary>
        public bool IsArtistic { get; set; }

        public string PrintName => Name;

        /// <summary>
        /// Falls back to Name when ShortName is null or empty.
        /// </summary>
        public string ShortPrintName => string.IsNullOrEmpty(ShortName) ? Name : ShortName;

        /// <summary>
        /// True whenever the Performance bit is set, including when other bits are set too, e.g.
        /// Performance | Gastspiel (1 + 8 = 9).
        /// </summary>
        public bool IsPerformance => BaseCategory.HasFlag(ts_DataActivityType_C.ts_BaseCategorys.Performance);

        public override bool Equals(object obj) => obj is ts_DataActivityType other && other.ActivityTypeId == ActivityTypeId;

        public override int GetHashCode() => ActivityTypeId;

        public override string ToString() => Name;

        public ActivityTypeCategory ActivityTypeCategory { get; set; }

        public bool IsPublic { get; set; }

        public int BackColorArgb { get; set; }

        public int ForeColorArgb { get; set; }

        /// <summary>
        /// An ARGB of 0 maps to Color.Empty, so fully transparent black cannot be kept as a colour.
        /// ForeColor works the same way.
        /// </summary>
        public System.Drawing.Color BackColor => BackColorArgb == 0 ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(BackColorArgb);

        public System.Drawing.Color ForeColor => ForeColorArgb == 0 ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(ForeColorArgb);

        public BackAndForeColor Colors => new BackAndForeColor(BackColor, ForeColor);
    }
}
