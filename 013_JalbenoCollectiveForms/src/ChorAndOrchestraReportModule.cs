/*
 * Adds the performance list report for the choir and orchestra products. It registers
 * PerformanceListReport as an ITSDocumentArtisticReport under the key "PerformanceListReport",
 * beside the other artistic reports that OrchesterModule registers under their own keys.
 */
using Jalbeno.Collective.Forms.CastCreditsReport;
using Jalbeno.Collective.Forms.DepartmentTimePlan;
using Jalbeno.Collective.Forms.Forms;
using Jalbeno.Collective.Forms.PerformanceListReport;
using Jalbeno.Dispo.Forms.Cast.WorkloadReport;
using Jalbeno.Core;
using Jalbeno.Core.Forms;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Collective.Forms
{
    [JalbenoProduct(JalbenoProduct.Chor)]
    [JalbenoProduct(JalbenoProduct.Orchestra)]
    [Module(ModuleName = "ChorAndOrchestraReport")]
    [UsedImplicitly]

    public class ChorAndOrchestraReportModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.Register<ITSDocumentArtisticReport, PerformanceListReport.PerformanceListReport>(
                 "PerformanceListReport");
        }

        /// <summary>
        /// Nothing to set up after registration; the module only contributes the container mapping.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider) { }
    }
}
