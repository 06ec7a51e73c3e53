namespace Jalbeno.Core.Forms.Properties
{
    internal class AttachmentResources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Jalbeno.Core.Forms.Properties.AttachmentResources", typeof(AttachmentResources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string AttachmentPictureViewerController_NoOwner => ResourceManager.GetString("AttachmentPictureViewerController_NoOwner", resourceCulture);

        internal static string AttachmentPictureViewer_Add => ResourceManager.GetString("AttachmentPictureViewer_Add", resourceCulture);

        internal static string AttachmentPictureViewer_Delete => ResourceManager.GetString("AttachmentPictureViewer_Delete", resourceCulture);

        internal static string AttachmentPictureViewer_FileNameColumn => ResourceManager.GetString("AttachmentPictureViewer_FileNameColumn", resourceCulture);

        internal static string AttachmentPictureViewer_DeleteQuestion => ResourceManager.GetString("AttachmentPictureViewer_DeleteQuestion", resourceCulture);

        internal static string PrintLabelsSettingsDialog_Caption => ResourceManager.GetString("PrintLabelsSettingsDialog_Caption", resourceCulture);

        internal static string ctrlDataClassGrid_Delete => ResourceManager.GetString("ctrlDataClassGrid_Delete", resourceCulture);

        internal static string SelectTemplateDialog_Caption => ResourceManager.GetString("SelectTemplateDialog_Caption", resourceCulture);
    }
}
