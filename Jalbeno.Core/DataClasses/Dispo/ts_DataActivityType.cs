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
    /// A kind of activity with its category and colours.
    /// </summary>
    [Table("ts_activitytype", "activitytypeid")]
    public class ts_DataActivityType : ts_DataObject
    {
        public int ActivityTypeId { get; set; }

        public string Name { get; set; }

        public string ShortName { get; set; }

        public ActivityTypeCategory ActivityTypeCategory { get; set; }

        public bool IsPublic { get; set; }

        public int BackColorArgb { get; set; }

        public int ForeColorArgb { get; set; }

        public System.Drawing.Color BackColor => BackColorArgb == 0 ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(BackColorArgb);

        public System.Drawing.Color ForeColor => ForeColorArgb == 0 ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(ForeColorArgb);

        public BackAndForeColor Colors => new BackAndForeColor(BackColor, ForeColor);
    }
}
