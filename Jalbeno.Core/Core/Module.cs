using Jalbeno.DataClasses;

namespace Jalbeno.Core
{
    /// <summary>
    /// Module sets handed to views and reports.
    /// </summary>
    public static class Module
    {
        /// <summary>
        /// The modules of the disposition: the collectives (choir, ballet) and the orchestra.
        /// </summary>
        public const ts_Module DispositionModulesFlag = ts_Module.Collective | ts_Module.Ensemble | ts_Module.Orchestra;
    }
}
