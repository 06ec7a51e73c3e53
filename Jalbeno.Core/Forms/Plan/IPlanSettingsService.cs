using System.Collections.Generic;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Core.Forms.Plan
{
    public interface IPlanSettingsService
    {
        /// <summary>
        /// The fields a column of the plan can show.
        /// </summary>
        IList<string> GetAvailableFields(ts_DataPlanLayout plan);

        /// <summary>
        /// Edits the settings of the column content's converter field; true if they were changed.
        /// </summary>
        bool EditSettings(ts_DataPlanColumnContent content, Jalbeno.Framework.Converter.Interfaces.IConverter converter);

        /// <summary>
        /// The settings of the column content's converter field as text.
        /// </summary>
        string GetSettingsDescription(ts_DataPlanColumnContent content, Jalbeno.Framework.Converter.Interfaces.IConverter converter);
    }
}
