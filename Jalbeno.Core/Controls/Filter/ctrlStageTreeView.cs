/*
 * A check-box tree of locations: FillStages takes the locations from the basic cache, filtered by
 * WithInactiv and LocationTypes and sorted by Sort, into AllStages. It builds one root holding the
 * locations directly or, with TreeByStageGroup, one node per location group holding them. Stages,
 * ActiveNodeNames and GetDisplayText read the checks back, and OnAfterCheck passes a user's check
 * down to every node below. The filter and grouping properties must be set before FillStages,
 * since it reads them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Forms.Controls;

namespace Jalbeno.Core.Controls.Filter
{
    /// <summary>
    /// A tree of check boxes: one root, the location groups below it and their locations (of the location types).
    /// </summary>
    public class ctrlStageTreeView : TreeView, IDropDownTree
    {
        public ctrlStageTreeView(bool withInactiv)
        {
            WithInactiv = withInactiv;
            CheckBoxes = true;
        }

        public bool WithInactiv { get; set; }

        public ts_DataLocation.LocationType LocationTypes { get; set; }

        public string AllCaption { get; set; }

        public bool TreeByStageGroup { get; set; }

        /// <summary>
        /// When false, no checked location means all of them.
        /// </summary>
        public bool NoCheckedItemsAsEmptyList { get; set; }

        /// <summary>
        /// The locations the tree offers.
        /// </summary>
        public IList<ts_DataLocation> AllStages { get; private set; } = new List<ts_DataLocation>();

        /// <summary>
        /// Every node at any depth whose Tag is a location; the root and group nodes carry no such
        /// Tag and are left out.
        /// </summary>
        private IEnumerable<TreeNode> LocationNodes => Nodes.Cast<TreeNode>().SelectMany(Flatten).Where(n => n.Tag is ts_DataLocation);

        /// <summary>
        /// Yields the node itself first, then all its descendants depth-first.
        /// </summary>
        private static IEnumerable<TreeNode> Flatten(TreeNode node) => new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(Flatten));

        /// <summary>
        /// The checked locations; null when all (or, unless NoCheckedItemsAsEmptyList, none) are checked.
        /// </summary>
        public IList<ts_DataLocation> Stages
        {
            get
            {
                var checkedStages = LocationNodes.Where(n => n.Checked).Select(n => (ts_DataLocation)n.Tag).ToList();
                // All checked also gives null, as does none; e.g. with 3 locations in AllStages
                // and all 3 checked, the counts match and null is returned.
                if (checkedStages.Count == AllStages.Count || checkedStages.Count == 0 && !NoCheckedItemsAsEmptyList)
                {
                    return null;
                }
                return checkedStages;
            }
        }

        /// <summary>
        /// The names of the checked nodes.
        /// </summary>
        public List<string> ActiveNodeNames
        {
            get { return LocationNodes.Where(n => n.Checked).Select(n => n.Name).ToList(); }
            set
            {
                foreach (var node in LocationNodes)
                {
                    // A null list unchecks every location; names are the node keys, "L" followed
                    // by the location id.
                    node.Checked = value != null && value.Contains(node.Name);
                }
            }
        }

        public void FillStages()
        {
            Nodes.Clear();
            // A location passes when it is active or inactive ones are wanted, and, when
            // LocationTypes has the Accommodation flag, only if it is an accommodation; no other
            // flag filters.
            AllStages = ts_evt.BasicCache.GetData_C<ts_DataLocation_C>()
                .Where(l => (WithInactiv || !l.IsInactive) && (!LocationTypes.HasFlag(ts_DataLocation.LocationType.Accommodation) || l.IsAccommodation))
                .OrderBy(l => l.Sort).ToList();
            var root = Nodes.Add("all", AllCaption);
            // Without TreeByStageGroup every location falls into one group with a null key and
            // hangs from the root directly, as do locations that have no group.
            foreach (var group in AllStages.GroupBy(l => TreeByStageGroup ? l.LocationGroup : null))
            {
                var parent = group.Key == null ? root : root.Nodes.Add("G" + group.Key.LocationGroupId, group.Key.Name);
                foreach (var location in group)
                {
                    parent.Nodes.Add(new TreeNode(location.Name) { Name = "L" + location.LocationId, Tag = location });
                }
            }
            root.ExpandAll();
        }

        public string GetDisplayText()
        {
            var stages = Stages;
            return stages == null ? AllCaption : string.Join(", ", stages.Select(s => s.ShortName ?? s.Name));
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            // Checks set in code, including the ones this loop sets, arrive with the Unknown
            // action, so they do not cascade again.
            if (e.Action != TreeViewAction.Unknown)
            {
                foreach (var child in Flatten(e.Node).Skip(1))
                {
                    child.Checked = e.Node.Checked;
                }
            }
        }
    }
}
