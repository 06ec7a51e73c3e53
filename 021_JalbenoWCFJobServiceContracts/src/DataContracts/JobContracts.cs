using System.Runtime.Serialization;

namespace Jalbeno.WCF.JobService.Contracts.DataContracts
{
    // Named by IJobService; their members belong to the job service of the larger program.
    [DataContract]
    public class JobInformation
    {
    }

    [DataContract]
    public class JobType
    {
    }
}
