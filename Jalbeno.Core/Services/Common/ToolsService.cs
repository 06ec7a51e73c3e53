using Jalbeno.DataClasses;
using Jalbeno.Framework.Composite.Events;

namespace Jalbeno.Core.Services.Common
{
    /// <summary>
    /// Base of the clients of the tools server: the service lies at the relative path under the address the global
    /// setting DBSetting/ToolsServiceUrl names (else under defaultBaseAddress); without either there is no proxy.
    /// </summary>
    public abstract class ToolsService<TService>
    {
        public const string SettingSection = "DBSetting";
        public const string SettingKey = "ToolsServiceUrl";

        private readonly IServiceProxyWrapperFactory m_serviceProxyWrapperFactory;
        private readonly string m_relativePath;
        private readonly string m_defaultBaseAddress;

        protected ToolsService(IEventAggregator eventAggregator, IServiceProxyWrapperFactory serviceProxyWrapperFactory, string relativePath, string defaultBaseAddress)
        {
            m_serviceProxyWrapperFactory = serviceProxyWrapperFactory;
            m_relativePath = relativePath;
            m_defaultBaseAddress = defaultBaseAddress;
        }

        /// <summary>
        /// Read at each call, so a changed setting takes effect at once.
        /// </summary>
        protected IServiceProxyWrapper<TService> ServiceProxy
        {
            get
            {
                var baseAddress = ts_DataSetting_C.GetGlobalSetting<string>(SettingSection, SettingKey) ?? m_defaultBaseAddress;
                if (string.IsNullOrWhiteSpace(baseAddress))
                {
                    return null;
                }
                return m_serviceProxyWrapperFactory.Create<TService>(baseAddress.TrimEnd('/') + m_relativePath);
            }
        }
    }
}
