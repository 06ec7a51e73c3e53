/*
 * Data contract that holds one job's full definition in both directions: GetJobDetails returns it,
 * and CreateJob and UpdateJob take it.
 */
using System.Runtime.Serialization;

namespace Jalbeno.WCF.JobService.Contracts.DataContracts
{
    [DataContract]
    public class JobDetails
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public TriggerSettings TriggerSettings { get; set; }

        /// <summary>
        /// Job settings travel as one string, and the contract fixes no format for them.
        /// </summary>
        [DataMember]
        public string JobSettings { get; set; }

        [DataMember]
        public string JobTypeId { get; set; }

        [DataMember]
        public bool IsActive { get; set; }
    }
}
