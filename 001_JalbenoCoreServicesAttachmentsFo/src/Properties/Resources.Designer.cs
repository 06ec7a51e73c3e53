namespace Jalbeno.Core.Services.Attachments.Forms.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("Jalbeno.Core.Services.Attachments.Forms.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string OrderAttachmentPictureViewerController_SortColumn_Caption => ResourceManager.GetString("OrderAttachmentPictureViewerController_SortColumn_Caption", resourceCulture);

        internal static string ProductionAttachmentPictureViewerController_SortColumn_Caption => ResourceManager.GetString("ProductionAttachmentPictureViewerController_SortColumn_Caption", resourceCulture);

        internal static string StageAttachmentPictureViewerController_SortColumn_Caption => ResourceManager.GetString("StageAttachmentPictureViewerController_SortColumn_Caption", resourceCulture);

        internal static string PersonAttachmentPictureViewerController_CategoryColumn_Caption => ResourceManager.GetString("PersonAttachmentPictureViewerController_CategoryColumn_Caption", resourceCulture);

        internal static string PersonAttachmentPictureViewerController_SortColumn_Caption => ResourceManager.GetString("PersonAttachmentPictureViewerController_SortColumn_Caption", resourceCulture);

        internal static string PersonAttachmentPictureViewerController_PublicPermissionColumn_Caption => ResourceManager.GetString("PersonAttachmentPictureViewerController_PublicPermissionColumn_Caption", resourceCulture);

        internal static string PersonAttachmentPictureViewerController_OwnerColumn_Caption => ResourceManager.GetString("PersonAttachmentPictureViewerController_OwnerColumn_Caption", resourceCulture);

        internal static string PersonAttachmentPictureViewerController_ProfilePictureColumn_Caption => ResourceManager.GetString("PersonAttachmentPictureViewerController_ProfilePictureColumn_Caption", resourceCulture);

        internal static string PersonAttachmentPictureViewerController_SignaturePictureColumn_Caption => ResourceManager.GetString("PersonAttachmentPictureViewerController_SignaturePictureColumn_Caption", resourceCulture);

        internal static string PersonAttachmentPictureViewerController_SetSpecialUsage_PublicPermissionQuestion => ResourceManager.GetString("PersonAttachmentPictureViewerController_SetSpecialUsage_PublicPermissionQuestion", resourceCulture);
    }
}
