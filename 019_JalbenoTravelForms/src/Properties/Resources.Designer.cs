namespace Jalbeno.Travel.Forms.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("Jalbeno.Travel.Forms.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string AccommodationManagementCalendarViewController_DeleteAppointment_DeleteConfirmation => ResourceManager.GetString("AccommodationManagementCalendarViewController_DeleteAppointment_DeleteConfirmation", resourceCulture);

        internal static string AccommodationManagementCalendarViewController_DeleteAppointment_DeleteFailedMessage => ResourceManager.GetString("AccommodationManagementCalendarViewController_DeleteAppointment_DeleteFailedMessage", resourceCulture);

        internal static string AccommodationManagementCalendarViewController_SaveAppointmentChanges_SaveChangesQuestion => ResourceManager.GetString("AccommodationManagementCalendarViewController_SaveAppointmentChanges_SaveChangesQuestion", resourceCulture);

        internal static string AccommodationManagementCalendarViewController_SaveAppointmentChanges_SaveFailedMessage => ResourceManager.GetString("AccommodationManagementCalendarViewController_SaveAppointmentChanges_SaveFailedMessage", resourceCulture);

        internal static string AccommodationManagementPrintForm_Template_NullValuePrompt => ResourceManager.GetString("AccommodationManagementPrintForm_Template_NullValuePrompt", resourceCulture);

        internal static string AccommodationManagementPrintForm_ValidateData_TemplateMissing => ResourceManager.GetString("AccommodationManagementPrintForm_ValidateData_TemplateMissing", resourceCulture);

        internal static string AccommodationManagementView_ApartmentsNullText => ResourceManager.GetString("AccommodationManagementView_ApartmentsNullText", resourceCulture);

        internal static string AccommodationManagementView_InitializeApartmentsDropDown_AllAccommodations => ResourceManager.GetString("AccommodationManagementView_InitializeApartmentsDropDown_AllAccommodations", resourceCulture);

        internal static string AccommodationManagementView_SeasonNullValuePrompt => ResourceManager.GetString("AccommodationManagementView_SeasonNullValuePrompt", resourceCulture);

        internal static string TravelService_AddRentAccommodation_TravelName => ResourceManager.GetString("TravelService_AddRentAccommodation_TravelName", resourceCulture);

        internal static string TravelService_CheckAndConfirmOverlapping_OverlapQuestion => ResourceManager.GetString("TravelService_CheckAndConfirmOverlapping_OverlapQuestion", resourceCulture);

        internal static string TravelService_CheckAndConfirmOverlapping_OverlapCaption => ResourceManager.GetString("TravelService_CheckAndConfirmOverlapping_OverlapCaption", resourceCulture);

        internal static string TravelService_CheckTravelStepsForInsert_ConflictingAccommodationsFoundText => ResourceManager.GetString("TravelService_CheckTravelStepsForInsert_ConflictingAccommodationsFoundText", resourceCulture);

        internal static string TravelService_CheckTravelStepsForInsert_ConflictingAccommodationsFoundText2 => ResourceManager.GetString("TravelService_CheckTravelStepsForInsert_ConflictingAccommodationsFoundText2", resourceCulture);

        internal static string TravelService_CheckTravelStepsForInsert_ConflictingAccommodationsFoundText3 => ResourceManager.GetString("TravelService_CheckTravelStepsForInsert_ConflictingAccommodationsFoundText3", resourceCulture);

        internal static string TravelService_CheckTravelStepsForInsert_FoundConflictCaption => ResourceManager.GetString("TravelService_CheckTravelStepsForInsert_FoundConflictCaption", resourceCulture);

        internal static string TravelService_CheckTravelStepsForInsert_FoundConflictsCaption => ResourceManager.GetString("TravelService_CheckTravelStepsForInsert_FoundConflictsCaption", resourceCulture);

        internal static string TravelService_CreateStopOverTemplateStepsMenuItem_BaseBtnCaption => ResourceManager.GetString("TravelService_CreateStopOverTemplateStepsMenuItem_BaseBtnCaption", resourceCulture);

        internal static string TravelService_DefaultDocumentName => ResourceManager.GetString("TravelService_DefaultDocumentName", resourceCulture);

        internal static string TravelService_DeleteTravelStep_ConfirmationQuestion => ResourceManager.GetString("TravelService_DeleteTravelStep_ConfirmationQuestion", resourceCulture);

        internal static string TravelService_DeleteTravelStep_ConfirmationWord => ResourceManager.GetString("TravelService_DeleteTravelStep_ConfirmationWord", resourceCulture);

        internal static string TravelService_GetNewTravelByTemplate_ErrorMessage => ResourceManager.GetString("TravelService_GetNewTravelByTemplate_ErrorMessage", resourceCulture);

        internal static string TravelService_GetNewTravel_MainInstruction => ResourceManager.GetString("TravelService_GetNewTravel_MainInstruction", resourceCulture);

        internal static string TravelService_GetNewTravel_NoWriteRight => ResourceManager.GetString("TravelService_GetNewTravel_NoWriteRight", resourceCulture);

        internal static string TravelService_SelectTravelByDialog => ResourceManager.GetString("TravelService_SelectTravelByDialog", resourceCulture);

        internal static string TravelService_SelectTravelByDialog_NewTravelCommandString => ResourceManager.GetString("TravelService_SelectTravelByDialog_NewTravelCommandString", resourceCulture);

        internal static string TravelService_SelectTravelByDialog_Title => ResourceManager.GetString("TravelService_SelectTravelByDialog_Title", resourceCulture);

        internal static string TravelService_SelectTravelContract_ErrorMessage => ResourceManager.GetString("TravelService_SelectTravelContract_ErrorMessage", resourceCulture);

        internal static string TravelService_SelectTravelContract_Title => ResourceManager.GetString("TravelService_SelectTravelContract_Title", resourceCulture);

        internal static string TravelService_SelectTravelContract_TravelCommandString => ResourceManager.GetString("TravelService_SelectTravelContract_TravelCommandString", resourceCulture);

        internal static string TravelService_SendMailWithTravelPlanningDocument_Subject => ResourceManager.GetString("TravelService_SendMailWithTravelPlanningDocument_Subject", resourceCulture);

        internal static string TravelService_SetStopOverTemplateStepsMenuItems_WithoutTemplateItem__Caption => ResourceManager.GetString("TravelService_SetStopOverTemplateStepsMenuItems_WithoutTemplateItem__Caption", resourceCulture);

        internal static string TravelService_StopOverTravelStep_ContinuationNote => ResourceManager.GetString("TravelService_StopOverTravelStep_ContinuationNote", resourceCulture);
    }
}
