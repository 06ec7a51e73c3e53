namespace Jalbeno.Core.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("Jalbeno.Core.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string mainmenu_dispo => ResourceManager.GetString("mainmenu_dispo", resourceCulture);

        public static string mainmenu_management => ResourceManager.GetString("mainmenu_management", resourceCulture);

        public static string mainmenu_output => ResourceManager.GetString("mainmenu_output", resourceCulture);

        public static string mainmenu_export => ResourceManager.GetString("mainmenu_export", resourceCulture);

        public static string mainmenu_closings => ResourceManager.GetString("mainmenu_closings", resourceCulture);

        public static string mainmenu_tools => ResourceManager.GetString("mainmenu_tools", resourceCulture);

        public static string ViewService_SaveViewSaveChangesQuestion => ResourceManager.GetString("ViewService_SaveViewSaveChangesQuestion", resourceCulture);

        public static string ViewService_SaveViewNotPossible => ResourceManager.GetString("ViewService_SaveViewNotPossible", resourceCulture);

        public static string ViewService_SaveViewFailed => ResourceManager.GetString("ViewService_SaveViewFailed", resourceCulture);
    }
}
