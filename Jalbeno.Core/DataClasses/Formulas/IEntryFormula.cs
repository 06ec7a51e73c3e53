using System;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Formulas
{
    /// <summary>
    /// A formula over duty roster entries of a period that depends on the date.
    /// </summary>
    public interface IEntryFormula : IFormula
    {
        Zeitraum GetPeriod(DateTime date, ts_DataDepartment department);
    }
}
