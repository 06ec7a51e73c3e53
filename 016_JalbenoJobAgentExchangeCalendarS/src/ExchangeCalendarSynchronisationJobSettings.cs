/*
 * Holds the settings for a calendar synchronisation job, with data-annotation attributes that set
 * validation rules and take localized display names and messages from Resources.
 */
using System.ComponentModel.DataAnnotations;
using Jalbeno.JobAgent.ExchangeCalendarSynchronisationJob.Settings.Properties;

namespace Jalbeno.JobAgent.ExchangeCalendarSynchronisationJob.Settings
{
    public class ExchangeCalendarSynchronisationJobSettings
    {
        /// <summary>
        /// No attributes, so validation accepts null or an empty array.
        /// </summary>
        public int[] DepartmentIds { get; set; }

        [Display(ResourceType = typeof(Resources), Name = "ExchangeCalendarSynchronisationJobSettings_CalendarName")]
        public string CalendarName { get; set; }

        [Required]
        [Display(ResourceType = typeof(Resources), Name = "ExchangeCalendarSynchronisationJobSettings_EmailDomain")]
        public string EmailDomain { get; set; }

        /// <summary>
        /// Unvalidated, so zero and negative values pass.
        /// </summary>
        public int SynchronisationRangeStart { get; set; }

        /// <summary>
        /// Values below 1, such as 0 or -5, fail validation with the localized range message.
        /// </summary>
        [Range(minimum: 1, maximum: int.MaxValue, ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName = "ExchangeCalendarSynchronisationJobSettings_SynchronisationRangeLength_RangeError")]
        public int SynchronisationRangeLength { get; set; }

        [Required]
        [Display(ResourceType = typeof(Resources), Name = "ExchangeCalendarSynchronisationJobSettings_SubjectFormat")]
        public string SubjectFormat { get; set; }

        /// <summary>
        /// Optional, unlike SubjectFormat, whose Required attribute rejects null or empty strings.
        /// </summary>
        public string BodyFormat { get; set; }
    }
}
