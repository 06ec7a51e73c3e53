using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Jalbeno.Contract;
using Jalbeno.Core.Interfaces;
using Jalbeno.Dispo.Activities;
using Jalbeno.Dispo.Cast;
using Jalbeno.Dispo.Forms.Activities;
using Jalbeno.Dispo.Forms.Cast;
using Jalbeno.Dispo.Forms.Plan;
using Jalbeno.Dispo.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Kontakt.Services;
using Jalbeno.Remote;

namespace Jalbeno.IpcServer
{
    /// <summary>
    /// Answers the daily schedule editor: opens the IPC channel "Jalbeno" with the remote object at "RemoteObject"
    /// (ipc://Jalbeno/RemoteObject), which hands each call to the RemoteDailyScheduleService.
    /// </summary>
    [UsedImplicitly]
    public class IpcServerModule : IModule
    {
        public const string PortName = "Jalbeno";
        public const string ObjectUri = "RemoteObject";

        /// <summary>
        /// The services the remote daily schedule needs, where no other module has registered them.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            RegisterIfMissing<ICastService, CastService>(containerRegistry);
            RegisterIfMissing<ICastViewService, CastViewService>(containerRegistry);
            RegisterIfMissing<IContactService, ContactService>(containerRegistry);
            RegisterIfMissing<IContactViewService, ContactViewService>(containerRegistry);
            RegisterIfMissing<IContractService, ContractService>(containerRegistry);
            RegisterIfMissing<IActivityService, ActivityService>(containerRegistry);
            RegisterIfMissing<IActivityViewService, ActivityViewService>(containerRegistry);
            RegisterIfMissing<IDailyScheduleService, DailyScheduleService>(containerRegistry);
            RegisterIfMissing<IAbsencePlaningViewService, AbsencePlaningViewService>(containerRegistry);
        }

        /// <summary>
        /// The service is attached before the object is offered, as each RemoteObject reads it when created.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
            Cache.Attach(containerProvider.Resolve<RemoteDailyScheduleService>());
            ChannelServices.RegisterChannel(new IpcChannel(PortName), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteObject), ObjectUri, WellKnownObjectMode.SingleCall);
        }

        private static void RegisterIfMissing<TFrom, TTo>(IContainerRegistry containerRegistry) where TTo : TFrom
        {
            if (!containerRegistry.IsRegistered<TFrom>())
            {
                containerRegistry.RegisterSingleton<TFrom, TTo>();
            }
        }
    }
}
