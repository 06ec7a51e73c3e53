namespace Jalbeno.WCF.JobService.Contracts.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Jalbeno.WCF.JobService.Contracts.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string TriggerIntervalUnit_Minute => ResourceManager.GetString("TriggerIntervalUnit_Minute", resourceCulture);

        internal static string TriggerIntervalUnit_Hour => ResourceManager.GetString("TriggerIntervalUnit_Hour", resourceCulture);

        internal static string TriggerIntervalUnit_Day => ResourceManager.GetString("TriggerIntervalUnit_Day", resourceCulture);

        internal static string TriggerIntervalUnit_Week => ResourceManager.GetString("TriggerIntervalUnit_Week", resourceCulture);
    }
}
