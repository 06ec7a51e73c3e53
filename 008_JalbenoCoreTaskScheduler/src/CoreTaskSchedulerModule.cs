/*
 * Plugs the task scheduler into the framework's module loading; its registration and
 * initialization hooks are empty, so loading it registers nothing.
 */
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;

namespace Jalbeno.Core.TaskScheduler
{
    [UsedImplicitly]
	public class CoreTaskSchedulerModule : IModule
	{
	    public void RegisterTypes(IContainerRegistry containerRegistry)
		{
		}
	
		public void OnInitialized(IContainerProvider containerProvider)
		{
		}
	}
}
