using Common.Logging;
using Unity;
using Unity.Extension;

namespace Jalbeno.Framework.Logging.Unity
{
    /// <summary>
    /// Lets the container hand out the application's ILog.
    /// </summary>
    public class LogExtension : UnityContainerExtension
    {
        protected override void Initialize()
        {
            Container.RegisterFactory<ILog>(container => LogManager.GetLogger("Jalbeno"));
        }
    }
}
