/*
 * WCF service contract for managing scheduled jobs: list, read, create, update and delete them,
 * run one on demand, reschedule all, and list job types for a culture.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Jalbeno.Framework.Annotations;
using Jalbeno.WCF.JobService.Contracts.DataContracts;

namespace Jalbeno.WCF.JobService.Contracts.ServiceContracts
{
    [ServiceContract]
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public interface IJobService
    {
        [OperationContract]
        JobInformation[] GetJobs();

        [OperationContract]
        JobDetails GetJobDetails(int jobId);

        [OperationContract]
        int CreateJob(JobDetails jobDetails);

        [OperationContract]
        void UpdateJob(JobDetails jobDetails);

        [OperationContract]
        void DeleteJob(int jobId);

        /// <summary>
        /// Runs a job with extra string key-value settings that the caller supplies.
        /// </summary>
        [OperationContract]
        void RunJob(int jobId, IDictionary<string, string> runSettings);

        [OperationContract]
        void RescheduleJobs();

        /// <summary>
        /// This is the only operation that declares a typed fault, and that fault carries a
        /// JobAgentNotRunningFault message.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(JobAgentNotRunningFault))]
        JobType[] GetJobTypes(string culture);
    }
}
