using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.DataClasses.Formulas.Settings
{
    /// <summary>
    /// The settings of a module's cast shift account: the status types that count as a service.
    /// </summary>
    public class CastShiftFormulaSettings
    {
        public List<ts_DataAZTypen> CountAsServiceStatusTypes { get; set; }
    }
}
