namespace Jalbeno.Core.Composite
{
    using CommonServiceLocator;

    using Jalbeno.Framework.Composite;

    public static class UnityExtensions
    {
        /// <summary>
        /// Flag marking whether Unity setup has already run.
        /// </summary>
        internal static bool Initialized { get; set; }

        private static UnityServiceLocatorAdapter m_unityServiceLocator;
    }
}
