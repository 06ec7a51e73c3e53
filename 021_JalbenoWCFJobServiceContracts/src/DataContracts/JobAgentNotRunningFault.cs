/*
 * Data contract that carries a message in a typed WCF fault, which the job service declares on its
 * job-type lookup.
 */
using System.Runtime.Serialization;

namespace Jalbeno.WCF.JobService.Contracts.DataContracts
{
    [DataContract]
    public class JobAgentNotRunningFault
    {
        public JobAgentNotRunningFault() { }
        public JobAgentNotRunningFault(string message)
        {
            Message = message;
        }
        [DataMember]
        public string Message { get; set; }
    }
}
