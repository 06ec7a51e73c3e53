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

        public static string ResourceObjectInCostume_Costume => ResourceManager.GetString("ResourceObjectInCostume_Costume", resourceCulture);

        public static string ResourceObjectInCostume_Role => ResourceManager.GetString("ResourceObjectInCostume_Role", resourceCulture);

        public static string ResourceObjectInCostume_Production => ResourceManager.GetString("ResourceObjectInCostume_Production", resourceCulture);

        public static string ResourceObjectInCostume_Cast => ResourceManager.GetString("ResourceObjectInCostume_Cast", resourceCulture);

        public static string frmMABesetzung_SetCastToolStripItemText => ResourceManager.GetString("frmMABesetzung_SetCastToolStripItemText", resourceCulture);

        public static string ResourceObjectInCostume_FilterButton_All => ResourceManager.GetString("ResourceObjectInCostume_FilterButton_All", resourceCulture);

        public static string ResourceObjectInCostume_FilterButton_Occupied => ResourceManager.GetString("ResourceObjectInCostume_FilterButton_Occupied", resourceCulture);

        public static string ResourceObjectInCostume_Note => ResourceManager.GetString("ResourceObjectInCostume_Note", resourceCulture);

        public static string InvoiceService_GetDescription_Till => ResourceManager.GetString("InvoiceService_GetDescription_Till", resourceCulture);

        public static string InvoiceService_BorrowSetPosition_LumpSum => ResourceManager.GetString("InvoiceService_BorrowSetPosition_LumpSum", resourceCulture);

        public static string InvoiceService_DeleteInvoicePosition_ConfirmationQuestion => ResourceManager.GetString("InvoiceService_DeleteInvoicePosition_ConfirmationQuestion", resourceCulture);

        public static string InvoiceService_DeleteInvoicePosition_ConfirmationWord => ResourceManager.GetString("InvoiceService_DeleteInvoicePosition_ConfirmationWord", resourceCulture);

        public static string InvoiceService_DeleteInvoice_ConfirmationQuestion => ResourceManager.GetString("InvoiceService_DeleteInvoice_ConfirmationQuestion", resourceCulture);

        public static string InvoiceService_DeleteInvoice_ConfirmationWord => ResourceManager.GetString("InvoiceService_DeleteInvoice_ConfirmationWord", resourceCulture);

        public static string InvoiceService_InvoicePosition_DescriptionOvernights => ResourceManager.GetString("InvoiceService_InvoicePosition_DescriptionOvernights", resourceCulture);

        public static string InvoiceService_InvoicePosition_Description => ResourceManager.GetString("InvoiceService_InvoicePosition_Description", resourceCulture);

        public static string InvoiceMail_Subject => ResourceManager.GetString("InvoiceMail_Subject", resourceCulture);

        public static string InvoiceService_SendMailFailed => ResourceManager.GetString("InvoiceService_SendMailFailed", resourceCulture);

        public static string ApartmentExcelExport_GroupHeader => ResourceManager.GetString("ApartmentExcelExport_GroupHeader", resourceCulture);

        public static string ApartmentExcelExport_Sum => ResourceManager.GetString("ApartmentExcelExport_Sum", resourceCulture);

        public static string ApartmentExcelExport_Net => ResourceManager.GetString("ApartmentExcelExport_Net", resourceCulture);

        public static string ApartmentExcelExport_Tax => ResourceManager.GetString("ApartmentExcelExport_Tax", resourceCulture);

        public static string ApartmentExcelExport_Gross => ResourceManager.GetString("ApartmentExcelExport_Gross", resourceCulture);

        public static string ApartmentExcelExport_Total => ResourceManager.GetString("ApartmentExcelExport_Total", resourceCulture);

        public static string ContactSettingsPage_PageCaption => ResourceManager.GetString("ContactSettingsPage_PageCaption", resourceCulture);

        public static string PerformanceListReportBuilder_HeaderText => ResourceManager.GetString("PerformanceListReportBuilder_HeaderText", resourceCulture);

        public static string PerformanceListReportBuilder_NoDataText => ResourceManager.GetString("PerformanceListReportBuilder_NoDataText", resourceCulture);
    }
}
