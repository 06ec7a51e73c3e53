using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Dispo.Cast.CastMatrix
{
    /// <summary>
    /// Changes of casts made from the cast grids.
    /// </summary>
    public static class CastMatrixManager
    {
        /// <summary>
        /// Makes the casts covers or plain casts and saves them.
        /// </summary>
        public static void UpdateCasCoverState(IList<ts_DataCast> casts, bool isCover)
        {
            foreach (var cast in casts)
            {
                cast.IsCover = isCover;
                cast.Save();
            }
        }
    }
}
