/*
 * SetUnitData stores Cell units and uses the two header kinds only as labels.
 */
namespace Jalbeno.Framework.Forms.GridManager
{
    public enum GridUnitType
    {
        Cell,
        RowHeader,
        ColumnHeader
    }
}
