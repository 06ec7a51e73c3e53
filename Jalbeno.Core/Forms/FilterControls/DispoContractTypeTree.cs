using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Forms.FilterControls
{
    /// <summary>
    /// The contract types with check boxes; the checked ones filter.
    /// </summary>
    public class DispoContractTypeTree : UserControl
    {
        private readonly TreeView m_tree = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true };

        public DispoContractTypeTree()
        {
            Controls.Add(m_tree);
        }

        public bool ShowBorder
        {
            get => BorderStyle != BorderStyle.None;
            set => BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.None;
        }

        /// <summary>
        /// The checked contract types; null when none is checked.
        /// </summary>
        public IList<ts_DataContractType> SelectedContractTypes
        {
            get
            {
                var selected = m_tree.Nodes.Cast<TreeNode>().Where(n => n.Checked).Select(n => (ts_DataContractType)n.Tag).ToList();
                return selected.Count > 0 ? selected : null;
            }
        }

        /// <summary>
        /// One node per contract type, checked when it is in checkedTypes or when checkAll is set.
        /// </summary>
        public void FillTree(ts_Module module, IList<ts_DataContractType> checkedTypes, bool expand, bool checkAll)
        {
            m_tree.Nodes.Clear();
            foreach (var type in ts_DataObject.Load<ts_DataContractType>(null).OrderBy(t => t.Name))
            {
                m_tree.Nodes.Add(new TreeNode(type.Name) { Tag = type, Checked = checkAll || checkedTypes != null && checkedTypes.Contains(type) });
            }
            if (expand)
            {
                m_tree.ExpandAll();
            }
        }
    }
}
