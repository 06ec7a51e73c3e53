namespace Jalbeno.Core.Forms.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("Jalbeno.Core.Forms.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string Program_DoUpdateFailed => ResourceManager.GetString("Program_DoUpdateFailed", resourceCulture);

        public static string MainShell_ReLoadMainWindow_UserInactiv_Caption => ResourceManager.GetString("MainShell_ReLoadMainWindow_UserInactiv_Caption", resourceCulture);

        public static string ContactSettingsPage_PageCaption => ResourceManager.GetString("ContactSettingsPage_PageCaption", resourceCulture);

        public static string PerformanceListReportBuilder_HeaderText => ResourceManager.GetString("PerformanceListReportBuilder_HeaderText", resourceCulture);

        public static string PerformanceListReportBuilder_NoDataText => ResourceManager.GetString("PerformanceListReportBuilder_NoDataText", resourceCulture);
    }
}
