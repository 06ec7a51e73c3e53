namespace Jalbeno.JobAgent.ExchangeCalendarSynchronisationJob.Settings.Properties
{
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Jalbeno.JobAgent.ExchangeCalendarSynchronisationJob.Settings.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string ExchangeCalendarSynchronisationJobSettings_CalendarName => ResourceManager.GetString("ExchangeCalendarSynchronisationJobSettings_CalendarName", resourceCulture);

        public static string ExchangeCalendarSynchronisationJobSettings_EmailDomain => ResourceManager.GetString("ExchangeCalendarSynchronisationJobSettings_EmailDomain", resourceCulture);

        public static string ExchangeCalendarSynchronisationJobSettings_SynchronisationRangeLength_RangeError => ResourceManager.GetString("ExchangeCalendarSynchronisationJobSettings_SynchronisationRangeLength_RangeError", resourceCulture);

        public static string ExchangeCalendarSynchronisationJobSettings_SubjectFormat => ResourceManager.GetString("ExchangeCalendarSynchronisationJobSettings_SubjectFormat", resourceCulture);
    }
}
