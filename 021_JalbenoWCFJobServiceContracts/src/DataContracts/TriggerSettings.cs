/*
 * Data contract that describes a job's schedule: a start, an optional end, chosen weekdays and a
 * repeat interval counted in a unit.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Jalbeno.WCF.JobService.Contracts.DataContracts
{
    [DataContract]
    public class TriggerSettings
    {
        [DataMember]
        public DateTime Start { get; set; }

        /// <summary>
        /// Start and End each have their own flag marking whether the time is UTC, so the two can
        /// differ.
        /// </summary>
        [DataMember]
        public bool StartIsInUtc { get; set; }

        [DataMember]
        public DateTime? End { get; set; }

        [DataMember]
        public bool EndIsInUtc { get; set; }

        [DataMember]
        public DayOfWeek[] DaysOfWeek { get; set; }

        [DataMember]
        public int Interval { get; set; }

        [DataMember]
        public TriggerIntervalUnit IntervalUnit { get; set; }
    }

    [DataContract]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum TriggerIntervalUnit
    {
        [EnumMember]
        Minute,

        [EnumMember]
        Hour,

        [EnumMember]
        Day,

        [EnumMember]
        Week
    }
}
