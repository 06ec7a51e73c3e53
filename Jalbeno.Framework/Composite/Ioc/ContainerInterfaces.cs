/*
 * Container abstractions that split resolving (IContainerProvider) from registering
 * (IContainerRegistry); IContainerExtension combines both. The extension methods turn generic
 * calls into the Type-based members. Every registration returns the registry, so calls can be
 * chained. A null name stands for the unnamed registration.
 */
using System;

namespace Jalbeno.Framework.Composite.Ioc
{
    public interface IContainerProvider
    {
        object Resolve(Type type);

        object Resolve(Type type, string name);
    }

    public interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance(Type type, object instance, string name = null);

        IContainerRegistry RegisterSingleton(Type from, Type to, string name = null);

        IContainerRegistry Register(Type from, Type to, string name = null);

        bool IsRegistered(Type type, string name = null);
    }

    public interface IContainerExtension : IContainerProvider, IContainerRegistry
    {
    }

    public static class ContainerExtensions
    {
        /// <summary>
        /// The cast throws if the container returns an object that is not a T.
        /// </summary>
        public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));

        public static T Resolve<T>(this IContainerProvider provider, string name) => (T)provider.Resolve(typeof(T), name);

        /// <summary>
        /// The TTo : TFrom constraint makes the compiler reject a mapping to an unrelated type.
        /// </summary>
        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry, string name = null) where TTo : TFrom
            => registry.Register(typeof(TFrom), typeof(TTo), name);

        /// <summary>
        /// Maps the type to itself, so resolving T builds a T.
        /// </summary>
        public static IContainerRegistry Register<T>(this IContainerRegistry registry, string name = null)
            => registry.Register(typeof(T), typeof(T), name);

        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry, string name = null) where TTo : TFrom
            => registry.RegisterSingleton(typeof(TFrom), typeof(TTo), name);

        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry, string name = null)
            => registry.RegisterSingleton(typeof(T), typeof(T), name);

        public static IContainerRegistry RegisterInstance<T>(this IContainerRegistry registry, T instance, string name = null)
            => registry.RegisterInstance(typeof(T), instance, name);

        public static bool IsRegistered<T>(this IContainerRegistry registry, string name = null) => registry.IsRegistered(typeof(T), name);
    }
}
