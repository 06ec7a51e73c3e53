namespace Jalbeno.Order.Forms.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("Jalbeno.Order.Forms.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string mainmenu_management_ShowOrderManagementView => ResourceManager.GetString("mainmenu_management_ShowOrderManagementView", resourceCulture);

        internal static string OrderExportDialog_DeleteCurrentPlan_DeleteQuestion => ResourceManager.GetString("OrderExportDialog_DeleteCurrentPlan_DeleteQuestion", resourceCulture);

        internal static string OrderExportDialog_DeleteCurrentPlan_Delete => ResourceManager.GetString("OrderExportDialog_DeleteCurrentPlan_Delete", resourceCulture);

        internal static string OrderExportDialog_ProviderNotFoundError => ResourceManager.GetString("OrderExportDialog_ProviderNotFoundError", resourceCulture);

        internal static string OrderExportDialog_ExportCompleted => ResourceManager.GetString("OrderExportDialog_ExportCompleted", resourceCulture);

        internal static string CreateOrderExportProfileDialogController_DialogCaption => ResourceManager.GetString("CreateOrderExportProfileDialogController_DialogCaption", resourceCulture);

        internal static string OrderExportPlanSettingsPage_Caption => ResourceManager.GetString("OrderExportPlanSettingsPage_Caption", resourceCulture);

        internal static string OrderExportPlanSettingsPage_InitializeDataBindings_OderType_Caption => ResourceManager.GetString("OrderExportPlanSettingsPage_InitializeDataBindings_OderType_Caption", resourceCulture);

        internal static string OrderExportPlanSettingsPage_InitializeDataBindings_CashFundOwner_Caption => ResourceManager.GetString("OrderExportPlanSettingsPage_InitializeDataBindings_CashFundOwner_Caption", resourceCulture);

        internal static string OrderExportPlanSettingsPage_InitializeDataBindings_Supplier_Caption => ResourceManager.GetString("OrderExportPlanSettingsPage_InitializeDataBindings_Supplier_Caption", resourceCulture);

        internal static string OrderExportFileSettingsPage_Caption => ResourceManager.GetString("OrderExportFileSettingsPage_Caption", resourceCulture);

        internal static string OrderPositionsExportFileSettingsPage_Caption => ResourceManager.GetString("OrderPositionsExportFileSettingsPage_Caption", resourceCulture);
    }
}
