using System.Collections.Generic;

namespace Jalbeno.Framework.Forms.GridManager
{
    /// <summary>
    /// A unit of a grid (a cell block, a row or a column header): its data and the cells it shows by name.
    /// </summary>
    public class UnitData
    {
        public UnitData(GridUnitType unitType)
        {
            UnitType = unitType;
        }

        public GridUnitType UnitType { get; }

        public object UserData { get; set; }

        public object RowData { get; set; }

        public object ColumnData { get; set; }

        public Dictionary<string, CellData> Cells { get; } = new Dictionary<string, CellData>();

        public void SetCellData(string name, CellData cellData)
        {
            Cells[name] = cellData;
        }
    }
}
