using System;
using System.Windows.Forms;

namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// A column choosing its value from the configured list.
    /// </summary>
    public class LookupGridColumn : GridColumn
    {
        private readonly Type m_valueType;
        private readonly GridColumnLookupConfiguration m_configuration;

        public LookupGridColumn(string fieldName, string caption, Type valueType, int width, GridColumnLookupConfiguration configuration) : base(fieldName, caption, width)
        {
            m_valueType = valueType;
            m_configuration = configuration;
        }

        protected internal override DataGridViewColumn CreateColumn()
        {
            return Setup(new DataGridViewComboBoxColumn
            {
                DataSource = m_configuration.DataSource,
                DisplayMember = m_configuration.DisplayMember,
                ValueMember = m_configuration.ValueMember,
                ValueType = m_valueType
            });
        }
    }
}
