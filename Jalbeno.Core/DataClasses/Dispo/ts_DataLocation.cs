using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A place: a stage or room.
    /// </summary>
    [Table("ts_location", "locationid")]
    public class ts_DataLocation : ts_DataObject
    {
        public int LocationId { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public bool IsEmptyStage { get; set; }

        public override bool Equals(object obj) => obj is ts_DataLocation other && other.LocationId == LocationId;

        public override int GetHashCode() => LocationId;

        public override string ToString() => Name;
    }
}
