using System.ComponentModel;
using System.Windows.Forms;

namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// A grid of data objects with the added columns; rows are added and deleted in the data source's list.
    /// </summary>
    public class ctrlDataClassGrid : UserControl, ISupportInitialize
    {
        private readonly DataGridView m_grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        private readonly BindingSource m_bindingSource = new BindingSource();

        public ctrlDataClassGrid()
        {
            Columns = new GridColumnCollection(m_grid);
            Controls.Add(m_grid);
        }

        public GridColumnCollection Columns { get; }

        public bool AllowAddNew
        {
            get { return m_grid.AllowUserToAddRows; }
            set { m_grid.AllowUserToAddRows = value; }
        }

        public bool AllowDelete
        {
            get { return m_grid.AllowUserToDeleteRows; }
            set { m_grid.AllowUserToDeleteRows = value; }
        }

        /// <summary>
        /// Whether the grid saves changed rows itself; false leaves saving to the owner.
        /// </summary>
        public bool EnableSmartSave { get; set; }

        public bool ExtendLastColumn
        {
            get { return m_grid.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill; }
            set { m_grid.AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
        }

        public object DataSource
        {
            get { return m_bindingSource.DataSource; }
            set
            {
                m_bindingSource.DataSource = value;
                m_grid.DataSource = m_bindingSource;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
