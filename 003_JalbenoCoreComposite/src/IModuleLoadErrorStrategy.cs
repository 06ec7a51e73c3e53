/*
 * Contract for handling a module that failed to load from an assembly.
 */
namespace Jalbeno.Core.Composite
{
    using Jalbeno.Framework.Composite.Modularity;

    public interface IModuleLoadErrorStrategy
    {
        void HandleModuleLoadError(IModuleInfo moduleInfo, string assemblyName, System.Exception exception);
    }
}
