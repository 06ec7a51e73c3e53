using Jalbeno.DataClasses.Dispo;
using Jalbeno.Dispo.Productions;

namespace Jalbeno.Dispo.Activities
{
    /// <summary>
    /// Registered by the modules of TS_Contact.Forms; its own members come with the part of the program that holds it.
    /// </summary>
    public class ActivityDepartmentInformationService : IActivityDepartmentInformationService
    {
        public ActivityDepartmentInformationService(IProductionDepartmentInformationService productionDepartmentInformationService)
        {
            ProductionDepartmentInformationService = productionDepartmentInformationService;
        }

        public IProductionDepartmentInformationService ProductionDepartmentInformationService { get; }

        /// <summary>
        /// Nothing is read yet, so there is nothing to reset.
        /// </summary>
        public void ResetData()
        {
        }
    }
}
