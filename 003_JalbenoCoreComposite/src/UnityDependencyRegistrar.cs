/*
 * Implements IDependencyRegistrar as a Unity container extension that forwards type and instance
 * registrations to the container. Every call looks up the container through the current
 * ServiceLocator, so a locator provider must be set before any registration.
 */
namespace Jalbeno.Core.Composite
{
    using System;

    using CommonServiceLocator;

    using Jalbeno.Core.InversionOfControl;

    using global::Unity;
    using global::Unity.Extension;
    using global::Unity.Injection;
    using global::Unity.Lifetime;

    public sealed class UnityDependencyRegistrar : UnityContainerExtension, IDependencyRegistrar
    {
        /// <summary>
        /// The container is resolved on each access rather than cached, so registrations follow
        /// whatever locator provider is current.
        /// </summary>
        private IUnityContainer Container
        {
            get => ServiceLocator.Current.GetInstance<IUnityContainer>();
        }

        public bool IsTypeRegistered(Type type)
        {
            return Container.IsRegistered(type);
        }

        public void Register<TFrom, TTo>(bool singleton = false, string key = null) where TTo : TFrom
        {
            // Singleton registrations use ContainerControlledLifetimeManager, giving one instance
            // per container; otherwise Unity's default lifetime creates a new instance per
            // resolve.
            if (singleton)
            {
                Container.RegisterType<TFrom, TTo>(key, new ContainerControlledLifetimeManager());
            }
            else
            {
                Container.RegisterType<TFrom, TTo>(key);
            }
        }

        public void Register(Type fromType, Type toType, bool singleton = false, string key = null)
        {
            if (singleton)
            {
                Container.RegisterType(fromType, toType, key, new ContainerControlledLifetimeManager());
            }
            else
            {
                Container.RegisterType(fromType, toType, key );
            }
        }

        /// <summary>
        /// The instance is registered under TFrom with the optional name key.
        /// </summary>
        public void Register<TFrom>(TFrom instance, string key = null)
        {
            Container.RegisterInstance(key, instance);
        }

        public void Register(Type type, object instance, string key = null)
        {
            Container.RegisterInstance(type, key, instance);
        }

        protected override void Initialize()
        {
            // nothing to do 
        }
    }
}
