using Jalbeno.Core;
using Jalbeno.Core.Forms;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Logging.Unity;
using Unity;
using Unity.Lifetime;

namespace Jalbeno.Tests
{
    /// <summary>
    /// Does what Program.Main does after VerifyLicense: the Bootstrapper on the container Main built, then the currency.
    /// The caches start empty, as in a new process.
    /// </summary>
    public static class BehindLicence
    {
        public static IUnityContainer Start()
        {
            var container = new UnityContainer();
            container.AddNewExtension<LogExtension>();
            container.RegisterType<IMessageService, WinFormsMessageService>(new ContainerControlledLifetimeManager());
            TestDatabase.Login();
            ts_evt.BasicCache.Clear();
            ts_evt.DataCache.Clear();
            new Bootstrapper(container).Run();
            ts_evt.InitializeCurrency();
            return container;
        }
    }
}
