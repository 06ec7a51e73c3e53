using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Formulas.Interfaces
{
    /// <summary>
    /// A formula that describes a contract's value in a tooltip of its own.
    /// </summary>
    public interface IFormulaSupportsTooltip
    {
        string GetTooltipText(ts_DataContract contract);
    }
}
