/*
 * Holds the names of the main window's regions and a region manager that keeps each region in a
 * dictionary by its name, setting the region's name as it is added.
 */
using System.Collections;
using System.Collections.Generic;
using Jalbeno.Framework.Composite.Regions;

namespace Jalbeno.Core.Regions
{
    public static class MainRegionNames
    {
        public const string DocumentRegion = "DocumentRegion";
        public const string DockRegion = "DockRegion";
    }

    public class RegionManager : IRegionManager
    {
        /// <summary>
        /// Created once with the manager, so every caller of Regions shares the one collection.
        /// </summary>
        public IRegionCollection Regions { get; } = new RegionCollection();

        private class RegionCollection : IRegionCollection
        {
            private readonly Dictionary<string, IRegion> m_regions = new Dictionary<string, IRegion>();

            /// <summary>
            /// An unknown name throws KeyNotFoundException; check with ContainsRegionWithName
            /// first.
            /// </summary>
            public IRegion this[string regionName] => m_regions[regionName];

            /// <summary>
            /// A region added again under its name replaces the former one, as a rebuilt main window does.
            /// </summary>
            public void Add(string regionName, IRegion region)
            {
                // The name is written onto the region so it matches the key it is found under.
                region.Name = regionName;
                m_regions[regionName] = region;
            }

            public bool ContainsRegionWithName(string regionName) => m_regions.ContainsKey(regionName);

            public IEnumerator<IRegion> GetEnumerator() => m_regions.Values.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}
