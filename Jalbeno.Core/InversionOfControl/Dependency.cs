/*
 * Static access to the container behind CommonServiceLocator: each call goes through
 * ServiceLocator.Current, so a location provider must be set before any of them except TryResolve,
 * which checks for one first. The registrar is itself resolved from that locator on each access.
 */
using System;
using CommonServiceLocator;

namespace Jalbeno.Core.InversionOfControl
{
    /// <summary>
    /// Resolves services through the current service locator.
    /// </summary>
    public static class Dependency
    {
        public static T Resolve<T>()
        {
            return ServiceLocator.Current.GetInstance<T>();
        }

        public static T Resolve<T>(string key)
        {
            return ServiceLocator.Current.GetInstance<T>(key);
        }

        public static object Resolve(Type type, string key = null)
        {
            return ServiceLocator.Current.GetInstance(type, key);
        }

        /// <summary>
        /// The services registered under a name.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> ResolveAll<T>()
        {
            return ServiceLocator.Current.GetAllInstances<T>();
        }

        /// <summary>
        /// Only registered services count; building an unregistered class is not tried.
        /// </summary>
        public static bool TryResolve<T>(out T service)
        {
            service = default(T);
            // A missing provider is tested before touching ServiceLocator.Current, which needs
            // one; checking registration keeps an unregistered type from being resolved.
            if (!ServiceLocator.IsLocationProviderSet || !Registrar.IsTypeRegistered(typeof(T)))
            {
                return false;
            }
            try
            {
                service = Resolve<T>();
            }
            catch (ActivationException)
            {
                // A registered type that fails to build counts as unavailable instead of throwing.
                return false;
            }
            // A registration that yields null also reports false.
            return service != null;
        }

        public static IDependencyRegistrar Registrar => ServiceLocator.Current.GetInstance<IDependencyRegistrar>();
    }

    public interface IDependencyRegistrar
    {
        bool IsTypeRegistered(Type type);

        void Register<TFrom, TTo>(bool singleton = false, string key = null) where TTo : TFrom;

        void Register(Type fromType, Type toType, bool singleton = false, string key = null);

        void Register<TFrom>(TFrom instance, string key = null);

        void Register(Type type, object instance, string key = null);
    }
}
