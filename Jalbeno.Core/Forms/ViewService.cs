using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.Framework.Composite.Regions;

namespace Jalbeno.Core.Forms
{
    public class ViewService : IViewService
    {
        private readonly IRegionManager m_regionManager;

        public ViewService(IRegionManager regionManager)
        {
            m_regionManager = regionManager;
        }

        public bool CloseView(IView view, bool force)
        {
            if (!force && !view.CanClose())
            {
                return false;
            }
            foreach (var region in m_regionManager.Regions.Where(r => r.Views.Contains(view)).ToList())
            {
                region.Remove(view);
            }
            return true;
        }
    }
}
