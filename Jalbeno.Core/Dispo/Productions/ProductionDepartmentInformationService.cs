/*
 * Loads a department's record for a production. The rows are filtered by season id, or by a null
 * season id when no season is given.
 */
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Dispo.Productions
{
    /// <summary>
    /// Registered by the modules of TS_Contact.Forms; reads what departments keep on productions.
    /// </summary>
    public class ProductionDepartmentInformationService : IProductionDepartmentInformationService
    {
        public ts_DataProductionDepartment GetProductionDepartmentData(ts_DataProduction production, ts_DataDepartment department, ts_DataSeason season)
        {
            // A null season selects only the row stored without a season. Rows of specific seasons
            // are not considered. The first match is returned, or null when there is none.
            // Production and department must not be null.
            return season == null
                ? ts_DataObject.Load<ts_DataProductionDepartment>(null, "productionid = @p0 and departmentid = @p1 and seasonid is null", production.ProductionId, department.DepartmentId).FirstOrDefault()
                : ts_DataObject.Load<ts_DataProductionDepartment>(null, "productionid = @p0 and departmentid = @p1 and seasonid = @p2", production.ProductionId, department.DepartmentId, season.SeasonId).FirstOrDefault();
        }
    }
}
