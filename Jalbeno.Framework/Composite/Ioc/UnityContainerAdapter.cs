/*
 * Puts the registry and provider interfaces in front of a Unity container that is supplied from
 * outside. Each call goes straight to the container, and singletons and instances get a
 * container-controlled lifetime.
 */
using System;
using Unity;
using Unity.Lifetime;

namespace Jalbeno.Framework.Composite.Ioc
{
    /// <summary>
    /// The modules' view of the Unity container.
    /// </summary>
    public class UnityContainerAdapter : IContainerExtension
    {
        public UnityContainerAdapter(IUnityContainer container)
        {
            Instance = container;
        }

        /// <summary>
        /// The wrapped container; registrations made here and on it directly are the same
        /// registrations.
        /// </summary>
        public IUnityContainer Instance { get; }

        public object Resolve(Type type) => Instance.Resolve(type);

        public object Resolve(Type type, string name) => Instance.Resolve(type, name);

        public IContainerRegistry RegisterInstance(Type type, object instance, string name = null)
        {
            // The container keeps the given instance and returns it from every resolve of that
            // type and name.
            Instance.RegisterInstance(type, name, instance, new ContainerControlledLifetimeManager());
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to, string name = null)
        {
            // One object is built on the first resolve and reused after that.
            Instance.RegisterType(from, to, name, new ContainerControlledLifetimeManager());
            return this;
        }

        public IContainerRegistry Register(Type from, Type to, string name = null)
        {
            // No lifetime manager is given, so Unity's default applies and each resolve builds a
            // new object.
            Instance.RegisterType(from, to, name);
            return this;
        }

        public bool IsRegistered(Type type, string name = null) => Instance.IsRegistered(type, name);
    }
}
