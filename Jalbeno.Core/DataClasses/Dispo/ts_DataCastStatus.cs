/*
 * Maps a cast status row. Equality and hash code use CastStatusId only, and ToString gives the
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    [Table("ts_caststatus", "caststatusid")]
    public class ts_DataCastStatus : ts_DataObject
    {
        public int CastStatusId { get; set; }
        public string Name { get; set; }
        public string NameShort { get; set; }

        /// <summary>
        /// Casts given the status become secret.
        /// </summary>
        public bool DefaultSecretState { get; set; }

        /// <summary>
        /// Two instances with the same id are equal, whatever their names.
        /// </summary>
        public override bool Equals(object obj) => obj is ts_DataCastStatus other && other.CastStatusId == CastStatusId;

        public override int GetHashCode() => CastStatusId;

        public override string ToString() => Name;
    }
}
