using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// Groups of program areas.
    /// </summary>
    public static class Module
    {
        public static readonly ts_Module ArtisticSoloistModules = ts_Module.Guest | ts_Module.Ensemble | ts_Module.Contracts;

        public static readonly IList<ts_Module> ArtisticModuls = new[] { ts_Module.Guest, ts_Module.Ensemble, ts_Module.Contracts };

        /// <summary>
        /// The modules of the disposition: the collectives (choir, ballet) and the orchestra.
        /// </summary>
        public const ts_Module DispositionModulesFlag = ts_Module.Collective | ts_Module.Ensemble | ts_Module.Orchestra;

        public static bool IsFlaggedWith(this ts_Module modules, ts_Module module) => module != ts_Module.None && (modules & module) == module;
    }
}
