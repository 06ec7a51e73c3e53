using System.Linq;
using Jalbeno.Core.Events;
using Jalbeno.Core.Notifications;
using Jalbeno.Framework.Composite.Events;
using Unity;

namespace Jalbeno.Core.SystemChecks
{
    /// <summary>
    /// A check of the installation; a message tells the user what is wrong, null means all is well.
    /// </summary>
    public interface ISystemCheck
    {
        string Check();
    }

    public interface ISystemCheckService
    {
        void RunChecks();
    }

    /// <summary>
    /// Runs the registered checks and shows each message in the info bar.
    /// </summary>
    public class SystemCheckService : ISystemCheckService
    {
        private readonly IUnityContainer m_container;
        private readonly IEventAggregator m_eventAggregator;

        public SystemCheckService(IUnityContainer container, IEventAggregator eventAggregator)
        {
            m_container = container;
            m_eventAggregator = eventAggregator;
        }

        public void RunChecks()
        {
            foreach (var message in m_container.ResolveAll<ISystemCheck>().Select(c => c.Check()).Where(m => !string.IsNullOrEmpty(m)))
            {
                m_eventAggregator.GetEvent<DisplayInfoBarEvent>().Publish(new InfoBarData(message));
            }
        }
    }
}
