/*
 * A GridColumn that also carries its lookup choices. When the configuration has no
 * DynamicDataSource, ctrlDataClassGrid shows it as a combo box filled from DataSource.
 */
using System;

namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// A column whose value is picked from a list.
    /// </summary>
    public class LookupGridColumn : GridColumn
    {
        public LookupGridColumn(string fieldName, string caption, Type dataType, Func<object, object> getValue, Action<object, object> setValue,
            GridColumnLookupConfiguration configuration)
            : base(fieldName, caption, dataType, getValue, setValue)
        {
            // AddGridColumn reads this configuration's DynamicDataSource directly, so the column
            // needs a configuration when it is added to a grid.
            Configuration = configuration;
        }

        public LookupGridColumn(string fieldName, string caption, Type dataType, int width, GridColumnLookupConfiguration configuration)
            : base(fieldName, caption, dataType, width)
        {
            Configuration = configuration;
        }

        public GridColumnLookupConfiguration Configuration { get; }
    }
}
