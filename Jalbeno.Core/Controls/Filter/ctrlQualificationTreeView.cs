/*
 * A check-box list of qualifications: Fill loads those whose module bits overlap the given module
 * and adds one flat node each, with the record in Tag, and Qualifications reads back the checked
 * records. Until Fill runs there are no nodes, so Qualifications and SetAllCheckState find
 * nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.Core.Controls.Filter
{
    /// <summary>
    /// The qualifications of a module as a tree with check boxes.
    /// </summary>
    public class ctrlQualificationTreeView : UserControl
    {
        private readonly TreeView m_tree;

        public ctrlQualificationTreeView()
        {
            m_tree = new TreeView { Name = "tree", Dock = DockStyle.Fill, CheckBoxes = true };
            Controls.Add(m_tree);
        }

        /// <summary>
        /// With it, no checked qualification gives an empty list; without it, null.
        /// </summary>
        public bool NoCheckedItemsAsEmptyList { get; set; }

        public bool ShowBorder
        {
            get { return BorderStyle != BorderStyle.None; }
            set { BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.None; }
        }

        public void Fill(ts_Module module)
        {
            m_tree.Nodes.Clear();
            // The bitwise AND keeps a qualification that shares any flag with module; e.g. a
            // stored value of 5 and a module of 4 give 4, which is not 0, so it is listed.
            var where = "(module & @p0) <> 0";
            foreach (var qualification in ts_DataObject.Load<ts_DataQualification>(ts_evt.aktConnection, where, (long)module))
            {
                m_tree.Nodes.Add(new TreeNode(qualification.Name) { Tag = qualification });
            }
        }

        public IList<ts_DataQualification> Qualifications
        {
            get
            {
                var checkedItems = m_tree.Nodes.Cast<TreeNode>().Where(n => n.Checked).Select(n => (ts_DataQualification)n.Tag).ToList();
                // When nothing is checked, the result is null unless NoCheckedItemsAsEmptyList is
                // set, in which case it is the empty list.
                return checkedItems.Count == 0 && !NoCheckedItemsAsEmptyList ? null : checkedItems;
            }
        }

        public void SetAllCheckState(bool isChecked)
        {
            // Only top-level nodes are visited, which covers every node because Fill adds no
            // children.
            foreach (TreeNode node in m_tree.Nodes)
            {
                node.Checked = isChecked;
            }
        }

        public TreeView Tree => m_tree;
    }
}
