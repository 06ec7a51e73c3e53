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
        public static string RemoteDailyScheduleService_EditActivity_Question => ResourceManager.GetString("RemoteDailyScheduleService_EditActivity_Question", resourceCulture);

        public static string CastService_SetCast_AlreadyCast => ResourceManager.GetString("CastService_SetCast_AlreadyCast", resourceCulture);

        public static string CastService_DeleteCast_Failed => ResourceManager.GetString("CastService_DeleteCast_Failed", resourceCulture);

        public static string CastViewService_CastDialog_Caption => ResourceManager.GetString("CastViewService_CastDialog_Caption", resourceCulture);

        public static string CastViewService_NothingSelected => ResourceManager.GetString("CastViewService_NothingSelected", resourceCulture);

        public static string CastViewService_RoleSelector_Caption => ResourceManager.GetString("CastViewService_RoleSelector_Caption", resourceCulture);

        public static string ContactViewService_ContactSelector_Caption => ResourceManager.GetString("ContactViewService_ContactSelector_Caption", resourceCulture);

        public static string ActivityDetailsDialog_Caption => ResourceManager.GetString("ActivityDetailsDialog_Caption", resourceCulture);

        public static string ActivityDetailsDialog_Type => ResourceManager.GetString("ActivityDetailsDialog_Type", resourceCulture);

        public static string ActivityDetailsDialog_Production => ResourceManager.GetString("ActivityDetailsDialog_Production", resourceCulture);

        public static string ActivityDetailsDialog_Location => ResourceManager.GetString("ActivityDetailsDialog_Location", resourceCulture);

        public static string ActivityDetailsDialog_Start => ResourceManager.GetString("ActivityDetailsDialog_Start", resourceCulture);

        public static string ActivityDetailsDialog_End => ResourceManager.GetString("ActivityDetailsDialog_End", resourceCulture);

        public static string ActivityDetailsDialog_EndBeforeStart => ResourceManager.GetString("ActivityDetailsDialog_EndBeforeStart", resourceCulture);

        public static string ActivityViewService_DeleteActivity_Failed => ResourceManager.GetString("ActivityViewService_DeleteActivity_Failed", resourceCulture);

        public static string AbsencePlaningViewService_Caption => ResourceManager.GetString("AbsencePlaningViewService_Caption", resourceCulture);

        public static string AbsencePlaningViewService_FreeDay => ResourceManager.GetString("AbsencePlaningViewService_FreeDay", resourceCulture);

        public static string Dialog_OK => ResourceManager.GetString("Dialog_OK", resourceCulture);

        public static string Dialog_Cancel => ResourceManager.GetString("Dialog_Cancel", resourceCulture);

        public static string InvalidCertificateCallback_Question => ResourceManager.GetString("InvalidCertificateCallback_Question", resourceCulture);
    }
}
