using System.Linq;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A person cast in an activity, in a role or as a member of the collective; a cover steps in when needed.
    /// </summary>
    [Table("activitycast", "castid")]
    public class ts_DataCast : ts_DataObject
    {
        public int CastId { get; set; }
        public int ActivityId { get; set; }
        public int PersonId { get; set; }
        public int? ContractId { get; set; }
        public int? RoleId { get; set; }
        public bool IsCover { get; set; }
        public bool IsCanceled { get; set; }
        public int CastOrderIndex { get; set; }
        public string Note { get; set; }

        public ts_DataActivity Activity => Load<ts_DataActivity>(null, "activityid = @p0", ActivityId).FirstOrDefault();

        public ts_DataPerson Person => Load<ts_DataPerson>(null, "personid = @p0", PersonId).FirstOrDefault();

        public ts_DataRole Role => RoleId.HasValue ? Load<ts_DataRole>(null, "roleid = @p0", RoleId.Value).FirstOrDefault() : null;

        /// <summary>
        /// The format's [Name] parts replaced by the values: [Date], [StartTime], [Title], [ActivityType.ShortName],
        /// [Person.SearchName].
        /// </summary>
        public string ToString(string format)
        {
            var activity = Activity;
            return format.Replace("[Date]", activity?.Date.ToShortDateString())
                         .Replace("[StartTime]", activity?.Start.ToShortTimeString())
                         .Replace("[Title]", activity?.Title)
                         .Replace("[ActivityType.ShortName]", activity?.ActivityType?.ShortName)
                         .Replace("[Person.SearchName]", Person?.ToString("NS"));
        }
    }
}
