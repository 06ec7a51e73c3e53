/*
 * Adds the cast view settings for the disposition product by registering DispoCastViewSettings as
 * IEnsembleCastViewSettings under the key "DispoCastSettings". The module declares dependencies on
 * the artistic and disposition modules and does nothing after registration.
 */
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Collective.Forms.DepartmentTimePlan;
using Jalbeno.Collective.Forms.Forms;
using Jalbeno.Core;
using Jalbeno.DataClasses.Security;
namespace Jalbeno.Collective.Forms
{
    [JalbenoProduct(JalbenoProduct.Disposition)]
    [ModuleDependency("ArtisticModule")]
    [ModuleDependency("DispositionModule")]
    [Module(ModuleName = "DispoTemp")]
    [UsedImplicitly]
    public class DispoModuleTemp : IModule {
        public void RegisterTypes(IContainerRegistry containerRegistry) {
            containerRegistry.Register<IEnsembleCastViewSettings, DispoCastViewSettings>("DispoCastSettings");
        }

        public void OnInitialized(IContainerProvider containerProvider) { }
    }
}
