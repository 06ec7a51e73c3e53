using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Forms.Disposition
{
    /// <summary>
    /// The activity types under their categories, each with a check box; checking a category checks its types.
    /// </summary>
    public class ctrlActivityCategoriesTreeView : TreeView
    {
        public ctrlActivityCategoriesTreeView()
        {
            CheckBoxes = true;
            var types = ts_DataObject.Load<ts_DataActivityType>(null);
            foreach (var category in types.GroupBy(t => t.ActivityTypeCategory).OrderBy(g => g.Key))
            {
                var node = Nodes.Add(category.Key.ToString());
                foreach (var type in category.OrderBy(t => t.Name))
                {
                    node.Nodes.Add(type.Name, type.Name).Tag = type;
                }
            }
            ExpandAll();
        }

        /// <summary>
        /// The names of the checked activity types.
        /// </summary>
        public List<string> ActiveNodeNames
        {
            get => TypeNodes.Where(n => n.Checked).Select(n => n.Name).ToList();
            set
            {
                var names = new HashSet<string>(value ?? new List<string>());
                foreach (var node in TypeNodes)
                {
                    node.Checked = names.Contains(node.Name);
                }
                foreach (TreeNode category in Nodes)
                {
                    category.Checked = category.Nodes.Count > 0 && category.Nodes.Cast<TreeNode>().All(n => n.Checked);
                }
            }
        }

        private IEnumerable<TreeNode> TypeNodes => Nodes.Cast<TreeNode>().SelectMany(c => c.Nodes.Cast<TreeNode>());

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (e.Action != TreeViewAction.Unknown && e.Node.Parent == null)
            {
                foreach (TreeNode node in e.Node.Nodes)
                {
                    node.Checked = e.Node.Checked;
                }
            }
        }
    }
}
