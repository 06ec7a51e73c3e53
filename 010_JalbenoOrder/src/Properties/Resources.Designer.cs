namespace Jalbeno.Order.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("Jalbeno.Order.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string OrderCsvExportProvider_Name => ResourceManager.GetString("OrderCsvExportProvider_Name", resourceCulture);

        internal static string OrderExportJob_Name => ResourceManager.GetString("OrderExportJob_Name", resourceCulture);

        internal static string OrderExportJob_Description => ResourceManager.GetString("OrderExportJob_Description", resourceCulture);

        internal static string OrderExportJob_GetArguments => ResourceManager.GetString("OrderExportJob_GetArguments", resourceCulture);

        internal static string OrderExportJob_ExportNotFound => ResourceManager.GetString("OrderExportJob_ExportNotFound", resourceCulture);

        internal static string OrderDataImportJob_Name => ResourceManager.GetString("OrderDataImportJob_Name", resourceCulture);

        internal static string OrderDataImportJob_Description => ResourceManager.GetString("OrderDataImportJob_Description", resourceCulture);

        internal static string OrderDataImporter_ImportLogPhraseImportingData => ResourceManager.GetString("OrderDataImporter_ImportLogPhraseImportingData", resourceCulture);

        internal static string OrderDataImporter_ImportLogPhraseDataNotFound => ResourceManager.GetString("OrderDataImporter_ImportLogPhraseDataNotFound", resourceCulture);

        internal static string OrderExportPlanGenerator_NoStatus => ResourceManager.GetString("OrderExportPlanGenerator_NoStatus", resourceCulture);

        internal static string OrderExportPlanGenerator_NoOutputPath => ResourceManager.GetString("OrderExportPlanGenerator_NoOutputPath", resourceCulture);

        internal static string OrderExportPlanGenerator_Exported => ResourceManager.GetString("OrderExportPlanGenerator_Exported", resourceCulture);

        internal static string OrderService_NoWriteRight => ResourceManager.GetString("OrderService_NoWriteRight", resourceCulture);
    }
}
