/*
 * Stores four typed parameters in the dictionary it extends, each under its property's own name,
 * so code that reads the dictionary by key gets the same values that the typed properties set.
 */
using System.Collections.Generic;
using Jalbeno.Collective.DepartmentTimePlan;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    /// <summary>
    /// The parameters of the bonus view of an activity (a view of another part of the program), by name.
    /// </summary>
    public class EnsembleCastBonusPerActivityViewConfiguration : Dictionary<string, object>
    {
        public IEnsembleCastViewSettings CastViewSettings
        {
            // The dictionary indexer throws KeyNotFoundException for a key never set, so set each
            // property before reading it; renaming a property also renames its key.
            get => (IEnsembleCastViewSettings)this[nameof(CastViewSettings)];
            set => this[nameof(CastViewSettings)] = value;
        }

        public CollectiveDispoViewSettings DispoViewSettings
        {
            get => (CollectiveDispoViewSettings)this[nameof(DispoViewSettings)];
            set => this[nameof(DispoViewSettings)] = value;
        }

        public DepartmentTimePlanManager Manager
        {
            get => (DepartmentTimePlanManager)this[nameof(Manager)];
            set => this[nameof(Manager)] = value;
        }

        public ts_DataActivity SelectedActivity
        {
            get => (ts_DataActivity)this[nameof(SelectedActivity)];
            set => this[nameof(SelectedActivity)] = value;
        }
    }
}
