namespace Jalbeno.Core.Composite
{
    using CommonServiceLocator;

    using Jalbeno.Core.InversionOfControl;
    using Jalbeno.Framework.Composite;

    using global::Unity;

    public static class UnityExtensions
    {
        /// <summary>
        /// Flag marking whether Unity setup has already run.
        /// </summary>
        internal static bool Initialized { get; set; }

        private static UnityServiceLocatorAdapter m_unityServiceLocator;

        /// <summary>
        /// Makes the container the one the service locator and Dependency resolve from, and lets
        /// registrations through IDependencyRegistrar reach it.
        /// </summary>
        public static IUnityContainer InitializeServiceLocator(this IUnityContainer container)
        {
            m_unityServiceLocator = new UnityServiceLocatorAdapter(container);
            ServiceLocator.SetLocatorProvider(() => m_unityServiceLocator);
            container.RegisterInstance<IServiceLocator>(m_unityServiceLocator);
            container.RegisterInstance<IDependencyRegistrar>(container.AddNewExtension<UnityDependencyRegistrar>().Configure<UnityDependencyRegistrar>());
            Initialized = true;
            return container;
        }
    }
}
