/*
 * Checks two things. The Exchange calendar job settings report their invalid members through
 * data-annotation validation, with their own messages. The trigger interval unit enum converts to
 * and from plural display texts through its type converter.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Jalbeno.JobAgent.ExchangeCalendarSynchronisationJob.Settings;
using Jalbeno.WCF.JobService.Contracts.DataContracts;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// The job service contracts (021) and the Exchange calendar job settings (016).
    /// </summary>
    public class ContractsTests
    {
        [Fact]
        public void ExchangeCalendarSettings_ValidateWithTheirTexts_TriggerUnitsShowTheirs()
        {
            var settings = new ExchangeCalendarSynchronisationJobSettings { EmailDomain = " ", SubjectFormat = "{0}", SynchronisationRangeStart = -3 };
            var results = new List<ValidationResult>();
            // Passing true validates all properties, not only the required ones, so every
            // attribute on the settings runs.
            Assert.False(Validator.TryValidateObject(settings, new ValidationContext(settings), results, true));
            // The member names are flattened and sorted so the comparison does not depend on the
            // order the validator reports errors in; SubjectFormat "{0}" yields no error.
            Assert.Equal(new[] { "EmailDomain", "SynchronisationRangeLength" }, results.SelectMany(r => r.MemberNames).OrderBy(n => n));
            Assert.Contains(results, r => r.ErrorMessage.Contains("E-mail domain"));
            Assert.Contains(results, r => r.ErrorMessage == "The synchronisation range must be at least one day long.");

            // The converter maps the singular enum members Hour and Week to the texts Hours and
            // Weeks, in both directions.
            var converter = TypeDescriptor.GetConverter(typeof(TriggerIntervalUnit));
            Assert.Equal("Hours", converter.ConvertToString(TriggerIntervalUnit.Hour));
            Assert.Equal(TriggerIntervalUnit.Week, converter.ConvertFromString("Weeks"));
        }
    }
}
