using System.Collections.Generic;

namespace Jalbeno.Framework.Composite.Regions
{
    /// <summary>
    /// A view shown in a region of the main window.
    /// </summary>
    public interface IView
    {
        string Title { get; }

        /// <summary>
        /// Asked before the view closes; false keeps it open.
        /// </summary>
        bool CanClose();
    }

    public interface IRegion
    {
        string Name { get; set; }

        IEnumerable<IView> Views { get; }

        IView ActiveView { get; }

        void Add(IView view);

        void Remove(IView view);

        void Activate(IView view);
    }

    public interface IRegionCollection : IEnumerable<IRegion>
    {
        IRegion this[string regionName] { get; }

        void Add(string regionName, IRegion region);

        bool ContainsRegionWithName(string regionName);
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }
    }
}
