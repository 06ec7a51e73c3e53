namespace Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas
{
    /// <summary>
    /// A formula over duty roster entries that gives a contract's sum as a sum item. The formulas themselves belong
    /// to another part of the program.
    /// </summary>
    public interface IShiftEntrySumItemFormulaBase : IFormula
    {
        object GetSumItem(ShiftEntryFormulaValueModel model);
    }
}
