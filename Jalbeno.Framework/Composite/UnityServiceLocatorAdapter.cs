/*
 * Exposes a Unity container through the Common Service Locator. Single lookups by type and key go
 * to Resolve, and lookups of every instance go to ResolveAll.
 */
using System;
using System.Collections.Generic;
using CommonServiceLocator;
using Unity;

namespace Jalbeno.Framework.Composite
{
    public class UnityServiceLocatorAdapter : ServiceLocatorImplBase
    {
        private readonly IUnityContainer m_container;

        public UnityServiceLocatorAdapter(IUnityContainer container)
        {
            m_container = container;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            // A null key resolves the unnamed registration.
            return m_container.Resolve(serviceType, key);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return m_container.ResolveAll(serviceType);
        }
    }
}
