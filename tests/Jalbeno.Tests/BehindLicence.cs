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
    /// </summary>
    public static class BehindLicence
    {
        public static IUnityContainer Start()
        {
            var container = new UnityContainer();
            container.AddNewExtension<LogExtension>();
            container.RegisterType<IMessageService, WinFormsMessageService>(new ContainerControlledLifetimeManager());
            TestDatabase.Login();
            new Bootstrapper(container).Run();
            ts_evt.InitializeCurrency();
            return container;
        }
    }
}
