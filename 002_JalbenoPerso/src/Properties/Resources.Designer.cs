namespace Jalbeno.Perso.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("Jalbeno.Perso.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string AccountValueValidationRuleConfiguration_ConfigurationInformation => ResourceManager.GetString("AccountValueValidationRuleConfiguration_ConfigurationInformation", resourceCulture);

        internal static string ArtisticDutyRosterManager_NoFreeDayWarning => ResourceManager.GetString("ArtisticDutyRosterManager_NoFreeDayWarning", resourceCulture);

        internal static string AccountValueValidationRule_DisplayName => ResourceManager.GetString("AccountValueValidationRule_DisplayName", resourceCulture);

        internal static string BonusValueValidationRuleConfiguration_ConfigurationInformation_Warnung_wenn__0___1_ => ResourceManager.GetString("BonusValueValidationRuleConfiguration_ConfigurationInformation_Warnung_wenn__0___1_", resourceCulture);

        internal static string ComparerDutyRosterStyleManager_GetCompare_Note_Text => ResourceManager.GetString("ComparerDutyRosterStyleManager_GetCompare_Note_Text", resourceCulture);

        internal static string ComparerDutyRosterStyleManager_GetCompare_fromEmpty_Text => ResourceManager.GetString("ComparerDutyRosterStyleManager_GetCompare_fromEmpty_Text", resourceCulture);

        internal static string DienstplanManager_CheckWorkingTimein24h => ResourceManager.GetString("DienstplanManager_CheckWorkingTimein24h", resourceCulture);

        internal static string DienstplanManager_GetBonusDeleteMessage => ResourceManager.GetString("DienstplanManager_GetBonusDeleteMessage", resourceCulture);

        internal static string DienstplanManager_Hours => ResourceManager.GetString("DienstplanManager_Hours", resourceCulture);

        internal static string DienstplanManager_RemoveCostUnitTimes => ResourceManager.GetString("DienstplanManager_RemoveCostUnitTimes", resourceCulture);

        internal static string DienstplanManager_RemoveLinkedActivities => ResourceManager.GetString("DienstplanManager_RemoveLinkedActivities", resourceCulture);

        internal static string DienstplanManager_RestPeriodOnFreeDayRuleBrokenError => ResourceManager.GetString("DienstplanManager_RestPeriodOnFreeDayRuleBrokenError", resourceCulture);

        internal static string DienstplanManager_RestPeriodRuleBrokenError => ResourceManager.GetString("DienstplanManager_RestPeriodRuleBrokenError", resourceCulture);

        internal static string DienstplanManager_ShiftActivitiesNote => ResourceManager.GetString("DienstplanManager_ShiftActivitiesNote", resourceCulture);

        internal static string DutyRosterDataCleaningRuleSettings_ExpiredMonths_RangeValidation => ResourceManager.GetString("DutyRosterDataCleaningRuleSettings_ExpiredMonths_RangeValidation", resourceCulture);

        internal static string DutyRosterDataCleaningRule_Name => ResourceManager.GetString("DutyRosterDataCleaningRule_Name", resourceCulture);

        internal static string DutyRosterReleaseConverter_ChangeDate_Description => ResourceManager.GetString("DutyRosterReleaseConverter_ChangeDate_Description", resourceCulture);

        internal static string DutyRosterReleaseConverter_Departmentname_Description => ResourceManager.GetString("DutyRosterReleaseConverter_Departmentname_Description", resourceCulture);

        internal static string DutyRosterReleaseConverter_SourceStatus_Description => ResourceManager.GetString("DutyRosterReleaseConverter_SourceStatus_Description", resourceCulture);

        internal static string DutyRosterReleaseConverter_TargetStatus_Description => ResourceManager.GetString("DutyRosterReleaseConverter_TargetStatus_Description", resourceCulture);

        internal static string DutyRosterReleaseConverter__DepartmentShortName_Description => ResourceManager.GetString("DutyRosterReleaseConverter__DepartmentShortName_Description", resourceCulture);

        internal static string DutyRosterReleaseMailSettings_defaultBody => ResourceManager.GetString("DutyRosterReleaseMailSettings_defaultBody", resourceCulture);

        internal static string DutyRosterReleaseMailSettings_defaultSubject => ResourceManager.GetString("DutyRosterReleaseMailSettings_defaultSubject", resourceCulture);

        internal static string DutyRosterReleaseService_SendMail_NoSettingsError => ResourceManager.GetString("DutyRosterReleaseService_SendMail_NoSettingsError", resourceCulture);

        internal static string DutyRosterReleaseService_SetPeriodStatus_CopyDutiesFailed => ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_CopyDutiesFailed", resourceCulture);

        internal static string DutyRosterReleaseService_SetPeriodStatus_NoExpectedStatus => ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_NoExpectedStatus", resourceCulture);

        internal static string DutyRosterReleaseService_SetPeriodStatus_NoMatchingWorkflow => ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_NoMatchingWorkflow", resourceCulture);

        internal static string DutyRosterReleaseService_SetPeriodStatus_NoReleaseModel => ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_NoReleaseModel", resourceCulture);

        internal static string DutyRosterReleaseService_SetPeriodStatus_SaveOfPeriodFailed => ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_SaveOfPeriodFailed", resourceCulture);

        internal static string DutyRosterReleaseService_SetPeriodStatus_SendMailFailed => ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_SendMailFailed", resourceCulture);

        internal static string DutyRosterReleaseService_SetPeriodStatus_StatusAlreadySet => ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_StatusAlreadySet", resourceCulture);

        internal static string DutyRosterShiftInDefaultPeriodValueValidationRule_DisplayName => ResourceManager.GetString("DutyRosterShiftInDefaultPeriodValueValidationRule_DisplayName", resourceCulture);

        internal static string DutyRosterShiftInDefaultPeriodValueValidationRule_ValidateEntryFailed_ShiftStartInvalid => ResourceManager.GetString("DutyRosterShiftInDefaultPeriodValueValidationRule_ValidateEntryFailed_ShiftStartInvalid", resourceCulture);

        internal static string DutyRosterSumValueValidationRuleConfiguration_ConfigurationInformation => ResourceManager.GetString("DutyRosterSumValueValidationRuleConfiguration_ConfigurationInformation", resourceCulture);

        internal static string DutyRosterSumValueValidationRule_DisplayName => ResourceManager.GetString("DutyRosterSumValueValidationRule_DisplayName", resourceCulture);
    }
}
