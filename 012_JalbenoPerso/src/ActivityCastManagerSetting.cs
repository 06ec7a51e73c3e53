/*
 * Bundles display and filter options (work areas, a production, activity types and several flags)
 * into one object whose values are set only by the constructor, since every property has a private
 * setter.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Perso;

public class ActivityCastManagerSetting
{

    /// <summary>
    /// Stores each argument unchanged with no null checks, so a null work-area sequence or type set
    /// reaches readers as null.
    /// </summary>
    public ActivityCastManagerSetting(
        bool displayBonuses,
        IEnumerable<ts_DataWorkArea> workAreas,
        ts_DataProduction production,
        bool enableProductionContractFilter,
        bool forceExactWorkAreas,
        bool showActivitiesWithoutCollectiv,
        bool showCanceledActivities,
        HashSet<ts_DataActivityType> activityTypes)
    {
        DisplayBonuses = displayBonuses;
        WorkAreas = workAreas;
        Production = production;
        EnableProductionContractFilter = enableProductionContractFilter;
        ForceExactWorkAreas = forceExactWorkAreas;
        ShowActivitiesWithoutCollectiv = showActivitiesWithoutCollectiv;
        ShowCanceledActivities = showCanceledActivities;
        // The caller's set and sequence are kept by reference, so later changes through those
        // references show up here.
        ActivityTypes = activityTypes;
    }
    
    public bool DisplayBonuses { get; private set; }
    
    public IEnumerable<ts_DataWorkArea> WorkAreas { get; private set; }
    
    public ts_DataProduction Production { get; private set; }
    
    public bool EnableProductionContractFilter { get; private set; }
    
    public bool ForceExactWorkAreas { get; private set; }
    
    public bool ShowActivitiesWithoutCollectiv { get; private set; }
    
    public bool ShowCanceledActivities { get; private set; }
    
    public HashSet<ts_DataActivityType> ActivityTypes { get; private set; }

}
