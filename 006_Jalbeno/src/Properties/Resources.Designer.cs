namespace Jalbeno.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("Jalbeno.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string MainForm_AlertButton_CloseNotification => ResourceManager.GetString("MainForm_AlertButton_CloseNotification", resourceCulture);

        internal static string Program_Main_UserInactive_Caption => ResourceManager.GetString("Program_Main_UserInactive_Caption", resourceCulture);

        internal static string Program_CheckDBVersion_LogErrorText => ResourceManager.GetString("Program_CheckDBVersion_LogErrorText", resourceCulture);

        internal static string Program_CheckDBVersion_ErrorDialogCaption => ResourceManager.GetString("Program_CheckDBVersion_ErrorDialogCaption", resourceCulture);

        internal static string Program_LicenseMissing => ResourceManager.GetString("Program_LicenseMissing", resourceCulture);

        internal static string Program_LicenseMissingAdmin => ResourceManager.GetString("Program_LicenseMissingAdmin", resourceCulture);

        internal static string Program_VerifyLicenseFailed => ResourceManager.GetString("Program_VerifyLicenseFailed", resourceCulture);

        internal static string Program_LoadLicenseDataFailed => ResourceManager.GetString("Program_LoadLicenseDataFailed", resourceCulture);

        internal static string Program_QueryUserLicensesFailed => ResourceManager.GetString("Program_QueryUserLicensesFailed", resourceCulture);

        internal static string Program_LicenseViolation => ResourceManager.GetString("Program_LicenseViolation", resourceCulture);

        internal static string Program_LicenseViolationAdmin => ResourceManager.GetString("Program_LicenseViolationAdmin", resourceCulture);

        internal static string Program_ImportLicenseFileFilter => ResourceManager.GetString("Program_ImportLicenseFileFilter", resourceCulture);

        internal static string Program_LicenseValidationFailed => ResourceManager.GetString("Program_LicenseValidationFailed", resourceCulture);

        internal static string Program_LicenseLoadingFailed => ResourceManager.GetString("Program_LicenseLoadingFailed", resourceCulture);

        internal static string Program_ImportLicenseSuccessful => ResourceManager.GetString("Program_ImportLicenseSuccessful", resourceCulture);

        internal static string Program_UnhandledExceptionText => ResourceManager.GetString("Program_UnhandledExceptionText", resourceCulture);

        internal static string ExceptionBox_Caption => ResourceManager.GetString("ExceptionBox_Caption", resourceCulture);

        internal static string Program_ApllicationConfigFileNotFound => ResourceManager.GetString("Program_ApllicationConfigFileNotFound", resourceCulture);

        internal static string Program_LoadingApplicationConfigFileFailed => ResourceManager.GetString("Program_LoadingApplicationConfigFileFailed", resourceCulture);
    }
}
