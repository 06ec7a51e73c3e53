namespace Jalbeno.Kontakt.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("Jalbeno.Kontakt.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string ContactSettingsPage_Category => ResourceManager.GetString("ContactSettingsPage_Category", resourceCulture);

        public static string ImportAddressDataJob_Name => ResourceManager.GetString("ImportAddressDataJob_Name", resourceCulture);

        public static string ImportAddressDataJob_Description => ResourceManager.GetString("ImportAddressDataJob_Description", resourceCulture);

        public static string AddressDataImporter_ImportLogPhraseImportingData => ResourceManager.GetString("AddressDataImporter_ImportLogPhraseImportingData", resourceCulture);

        public static string AddressDataImporter_ImportLogPhraseDataNotFound => ResourceManager.GetString("AddressDataImporter_ImportLogPhraseDataNotFound", resourceCulture);

        public static string PersonDataExportJob_Name => ResourceManager.GetString("PersonDataExportJob_Name", resourceCulture);

        public static string PersonDataExportJob_Description => ResourceManager.GetString("PersonDataExportJob_Description", resourceCulture);

        public static string PersonDataExportJob_GetArguments => ResourceManager.GetString("PersonDataExportJob_GetArguments", resourceCulture);

        public static string PersonDataExportJob_ExportNotFound => ResourceManager.GetString("PersonDataExportJob_ExportNotFound", resourceCulture);

        public static string PersonDataExportJob_Exported => ResourceManager.GetString("PersonDataExportJob_Exported", resourceCulture);

        public static string AddressPlanExportProvider_NoAddressPlan => ResourceManager.GetString("AddressPlanExportProvider_NoAddressPlan", resourceCulture);
    }
}
