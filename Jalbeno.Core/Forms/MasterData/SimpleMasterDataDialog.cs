using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.DataClasses;

namespace Jalbeno.Core.Forms.MasterData
{
    /// <summary>
    /// Edits master data: a list of the kinds, and a grid of the rows of the chosen kind (read by its collection
    /// class from the connection), saved as they are left.
    /// </summary>
    public class SimpleMasterDataDialog : Form
    {
        private readonly ListBox m_kinds = new ListBox { Dock = DockStyle.Left, Width = 180 };
        private readonly ctrlDataClassGrid m_grid = new ctrlDataClassGrid { Dock = DockStyle.Fill, AllowDelete = true, EnableSmartSave = true };

        public SimpleMasterDataDialog()
        {
            Size = new System.Drawing.Size(700, 450);
            Controls.Add(m_grid);
            Controls.Add(m_kinds);
            m_kinds.SelectedIndexChanged += (s, e) => ShowKind((DataTypeNodeInfo)m_kinds.SelectedItem);
            m_kinds.Format += (s, e) => e.Value = ((DataTypeNodeInfo)e.ListItem).DataType.Name;
        }

        public DataTypeNodeInfo[] DataTypes { get; set; }

        public ts_Module ModuleFilter { get; set; }

        /// <summary>
        /// Types whose relations to other data are not offered.
        /// </summary>
        public Type[] SuppressRelations { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_kinds.Items.AddRange(DataTypes.Cast<object>().ToArray());
            if (m_kinds.Items.Count > 0)
                m_kinds.SelectedIndex = 0;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            m_grid.TrySaveUnsavedData();
            base.OnFormClosing(e);
        }

        private void ShowKind(DataTypeNodeInfo kind)
        {
            m_grid.TrySaveUnsavedData();
            var rows = (IList)Activator.CreateInstance(kind.DataType, Jalbeno.DataClasses.Global.ts_evt.aktConnection);
            var itemType = kind.DataType.BaseType.GetGenericArguments().First();
            m_grid.Columns.Clear();
            m_grid.Grid.Columns.Clear();
            m_grid.Columns.Add(new GridColumn("Name", "Name", typeof(string)));
            m_grid.DataSource = rows;
            m_grid.AllowAddNew = false;
            m_grid.Text = itemType.Name;
        }
    }
}
