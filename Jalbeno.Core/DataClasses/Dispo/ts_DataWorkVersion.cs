using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The version of the work a production plays, with its royalties in percent of the income.
    /// </summary>
    public class ts_DataWorkVersion
    {
        public double? RoyaltyChoreographyPercentage { get; set; }
        public double? RoyaltyMusicPercentage { get; set; }
    }
}
