/*
 * Registers view configurations by id and opens, activates and closes views in the main window's
 * document region. ShowView resolves the configured type through the container, configures it, and
 * remembers which configuration each open view came from; single-instance views reuse the one
 * already open. CloseView asks the view, removes it from every region holding it, and forgets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Regions;
using Jalbeno.Core.Services;
using Jalbeno.Framework.Composite.Regions;

namespace Jalbeno.Core.Forms
{
    public class ViewService : IViewService
    {
        private readonly IRegionManager m_regionManager;
        /// <summary>
        /// View ids are case-insensitive; registering an id again replaces the earlier
        /// configuration.
        /// </summary>
        private readonly Dictionary<string, ViewConfiguration> m_views = new Dictionary<string, ViewConfiguration>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<IView, ViewConfiguration> m_openViews = new Dictionary<IView, ViewConfiguration>();

        public ViewService(IRegionManager regionManager)
        {
            m_regionManager = regionManager;
        }

        public void Register(ViewConfiguration viewConfiguration)
        {
            m_views[viewConfiguration.Id] = viewConfiguration;
        }

        public IView ShowView(string viewId, IDictionary<string, object> parameters = null)
        {
            if (!m_views.TryGetValue(viewId, out var configuration))
            {
                throw new InvalidOperationException(string.Format("The view {0} is not registered.", viewId));
            }
            var region = m_regionManager.Regions[MainRegionNames.DocumentRegion];
            if (configuration.SingleInstance)
            {
                // An open view counts only while it is still in the document region, so a view
                // removed from the region some other way is not reactivated. Configurations are
                // compared by reference.
                var open = m_openViews.Where(v => v.Value == configuration).Select(v => v.Key).FirstOrDefault(v => region.Views.Contains(v));
                if (open != null)
                {
                    region.Activate(open);
                    return open;
                }
            }

            // The view is configured first with its view configuration and then with the
            // parameters, so it can build itself before reading them. Missing parameters become an
            // empty dictionary.
            var view = (IView)Dependency.Resolve(TypeTools.GetType(configuration.ImplementingType));
            (view as IConfigurable<IViewConfiguration>)?.Configure(configuration);
            (view as IConfigurable<IDictionary<string, object>>)?.Configure(parameters ?? new Dictionary<string, object>());
            m_openViews[view] = configuration;
            region.Add(view);
            return view;
        }

        public bool CloseView(IView view, bool force)
        {
            // A ViewBase decides for itself, whether forced or not; for other views, a forced
            // close skips CanClose.
            if (view is ViewBase viewBase ? !viewBase.CloseView(force) : !force && !view.CanClose())
            {
                return false;
            }
            foreach (var region in m_regionManager.Regions.Where(r => r.Views.Contains(view)).ToList())
            {
                region.Remove(view);
            }
            m_openViews.Remove(view);
            return true;
        }
    }

    /// <summary>
    /// Base of the views shown in the main window's regions.
    /// </summary>
    public partial class ViewBase : DevExpress.XtraEditors.XtraUserControl, IView
    {
        public virtual string Title => Text;

        public virtual System.Drawing.Image IconImage => null;

        public string Caption
        {
            get => Text;
            set => Text = value;
        }

        public virtual bool CanClose() => true;
    }
}
