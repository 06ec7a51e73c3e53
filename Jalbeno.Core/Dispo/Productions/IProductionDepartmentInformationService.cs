using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Dispo.Productions
{
    /// <summary>
    /// Registered by the modules of TS_Contact.Forms; gives what departments keep on productions.
    /// </summary>
    public interface IProductionDepartmentInformationService
    {
        /// <summary>
        /// The department's data on the production for the season, or for all seasons when none is given; null when
        /// there is none.
        /// </summary>
        ts_DataProductionDepartment GetProductionDepartmentData(ts_DataProduction production, ts_DataDepartment department, ts_DataSeason season);
    }
}
