namespace Jalbeno.Collective.Forms.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("Jalbeno.Collective.Forms.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string CalculateForcastReport_Area => ResourceManager.GetString("CalculateForcastReport_Area", resourceCulture);

        internal static string CastCreditsReportBuilder_AquiredOnDateColumn_Caption => ResourceManager.GetString("CastCreditsReportBuilder_AquiredOnDateColumn_Caption", resourceCulture);

        internal static string CastCreditsReportBuilder_DocumentHeader_Caption => ResourceManager.GetString("CastCreditsReportBuilder_DocumentHeader_Caption", resourceCulture);

        internal static string CastCreditsReportBuilder_NoteColumn_Caption => ResourceManager.GetString("CastCreditsReportBuilder_NoteColumn_Caption", resourceCulture);

        internal static string CastCreditsReportBuilder_ReplacementCastColumn_Caption => ResourceManager.GetString("CastCreditsReportBuilder_ReplacementCastColumn_Caption", resourceCulture);

        internal static string CastCreditsReportBuilder_ServiceCastColumn_Caption => ResourceManager.GetString("CastCreditsReportBuilder_ServiceCastColumn_Caption", resourceCulture);

        internal static string CastCreditsReportSettingsControl_CastCreditTypesSettings_NullText => ResourceManager.GetString("CastCreditsReportSettingsControl_CastCreditTypesSettings_NullText", resourceCulture);

        internal static string PerformanceListReport_Area => ResourceManager.GetString("PerformanceListReport_Area", resourceCulture);

        internal static string PerformanceListReport_Caption => ResourceManager.GetString("PerformanceListReport_Caption", resourceCulture);

        internal static string PerformanceListReport_NoDepartmentSelectedMessage => ResourceManager.GetString("PerformanceListReport_NoDepartmentSelectedMessage", resourceCulture);

        internal static string PerformanceListReport_NoWorkAreaSelectedMessage => ResourceManager.GetString("PerformanceListReport_NoWorkAreaSelectedMessage", resourceCulture);

        internal static string ServiceCreditsReport_Caption => ResourceManager.GetString("ServiceCreditsReport_Caption", resourceCulture);

        internal static string ctrlPersonResources_Caption => ResourceManager.GetString("ctrlPersonResources_Caption", resourceCulture);

        internal static string frmMABesetzungPasteCastMenuItemCaption => ResourceManager.GetString("frmMABesetzungPasteCastMenuItemCaption", resourceCulture);

        internal static string frmMABesetzung_ActivityNotCastedWithCollectiveText => ResourceManager.GetString("frmMABesetzung_ActivityNotCastedWithCollectiveText", resourceCulture);

        internal static string frmMABesetzung_CastCover_MenuCaption => ResourceManager.GetString("frmMABesetzung_CastCover_MenuCaption", resourceCulture);

        internal static string frmMABesetzung_CastMenuItemCaption => ResourceManager.GetString("frmMABesetzung_CastMenuItemCaption", resourceCulture);

        internal static string frmMABesetzung_CellSumValue => ResourceManager.GetString("frmMABesetzung_CellSumValue", resourceCulture);

        internal static string frmMABesetzung_CollectiveNotInActivity_CastCollectiveManual => ResourceManager.GetString("frmMABesetzung_CollectiveNotInActivity_CastCollectiveManual", resourceCulture);

        internal static string frmMABesetzung_CollectiveNotInActivity_DeleteActivity => ResourceManager.GetString("frmMABesetzung_CollectiveNotInActivity_DeleteActivity", resourceCulture);

        internal static string frmMABesetzung_CollectiveNotInActivity_DoNothing => ResourceManager.GetString("frmMABesetzung_CollectiveNotInActivity_DoNothing", resourceCulture);

        internal static string frmMABesetzung_CopyCastMenuItemCaption => ResourceManager.GetString("frmMABesetzung_CopyCastMenuItemCaption", resourceCulture);

        internal static string frmMABesetzung_DeleteActivityCastCount => ResourceManager.GetString("frmMABesetzung_DeleteActivityCastCount", resourceCulture);

        internal static string frmMABesetzung_DeleteCastMenuItem_Caption => ResourceManager.GetString("frmMABesetzung_DeleteCastMenuItem_Caption", resourceCulture);

        internal static string frmMABesetzung_DeleteStatusConfirmation_Message => ResourceManager.GetString("frmMABesetzung_DeleteStatusConfirmation_Message", resourceCulture);

        internal static string frmMABesetzung_DeleteStatusMenuItem_Caption => ResourceManager.GetString("frmMABesetzung_DeleteStatusMenuItem_Caption", resourceCulture);

        internal static string frmMABesetzung_EditStatusMenuItem_Caption => ResourceManager.GetString("frmMABesetzung_EditStatusMenuItem_Caption", resourceCulture);

        internal static string frmMABesetzung_FirstCastSuffix => ResourceManager.GetString("frmMABesetzung_FirstCastSuffix", resourceCulture);

        internal static string frmMABesetzung_HiddenActivitiesContexMenuCaption => ResourceManager.GetString("frmMABesetzung_HiddenActivitiesContexMenuCaption", resourceCulture);

        internal static string frmMABesetzung_IsCast_MenuCaption => ResourceManager.GetString("frmMABesetzung_IsCast_MenuCaption", resourceCulture);

        internal static string frmMABesetzung_IsCover_MenuCaption => ResourceManager.GetString("frmMABesetzung_IsCover_MenuCaption", resourceCulture);

        internal static string frmMABesetzung_OpenBonusWindowForActivity_Caption => ResourceManager.GetString("frmMABesetzung_OpenBonusWindowForActivity_Caption", resourceCulture);

        internal static string frmMABesetzung_OpenBonusWindowForDay_Caption => ResourceManager.GetString("frmMABesetzung_OpenBonusWindowForDay_Caption", resourceCulture);

        internal static string frmMABesetzung_OpenCast_MenuCaption => ResourceManager.GetString("frmMABesetzung_OpenCast_MenuCaption", resourceCulture);

        internal static string frmMABesetzung_OpenCastMenuItem_Caption => ResourceManager.GetString("frmMABesetzung_OpenCastMenuItem_Caption", resourceCulture);

        internal static string frmMABesetzung_SecondCastSuffix => ResourceManager.GetString("frmMABesetzung_SecondCastSuffix", resourceCulture);

        internal static string frmMABesetzung_SetActivityCastCount => ResourceManager.GetString("frmMABesetzung_SetActivityCastCount", resourceCulture);

        internal static string frmMABesetzung_SetCastStatusMenuItemCaption => ResourceManager.GetString("frmMABesetzung_SetCastStatusMenuItemCaption", resourceCulture);

        internal static string frmMABesetzung_ShowContextMenue_SetBackColor => ResourceManager.GetString("frmMABesetzung_ShowContextMenue_SetBackColor", resourceCulture);

        internal static string frmMABesetzung_tsmiActivityCategory_Text => ResourceManager.GetString("frmMABesetzung_tsmiActivityCategory_Text", resourceCulture);

        internal static string EnsembleCastPrintSettingsDialog_Caption => ResourceManager.GetString("EnsembleCastPrintSettingsDialog_Caption", resourceCulture);

        internal static string EnsembleCastPrintSettingsDialog_PrintCanceledActivities => ResourceManager.GetString("EnsembleCastPrintSettingsDialog_PrintCanceledActivities", resourceCulture);

        internal static string jalbeno_output_showpersonsreportsview => ResourceManager.GetString("jalbeno_output_showpersonsreportsview", resourceCulture);

        internal static string mainmenu_output_showrapportview => ResourceManager.GetString("mainmenu_output_showrapportview", resourceCulture);

        internal static string mainmenu_management_showinstrumentmanagementview => ResourceManager.GetString("mainmenu_management_showinstrumentmanagementview", resourceCulture);

        internal static string ProductionOrWeeks_Production => ResourceManager.GetString("ProductionOrWeeks_Production", resourceCulture);

        internal static string ProductionOrWeeks_Week => ResourceManager.GetString("ProductionOrWeeks_Week", resourceCulture);

        internal static string ProductionOrWeeks_Month => ResourceManager.GetString("ProductionOrWeeks_Month", resourceCulture);

        internal static string PerformanceListReportSettingsControl_Landscape => ResourceManager.GetString("PerformanceListReportSettingsControl_Landscape", resourceCulture);

        internal static string BallettCastViewSettings_Caption => ResourceManager.GetString("BallettCastViewSettings_Caption", resourceCulture);

        internal static string ChorCastViewSettings_Caption => ResourceManager.GetString("ChorCastViewSettings_Caption", resourceCulture);

        internal static string OrchestraCastViewSettings_Caption => ResourceManager.GetString("OrchestraCastViewSettings_Caption", resourceCulture);

        internal static string DispoCastViewSettings_Caption => ResourceManager.GetString("DispoCastViewSettings_Caption", resourceCulture);

        internal static string InstrumentsGridControl_Name => ResourceManager.GetString("InstrumentsGridControl_Name", resourceCulture);

        internal static string InstrumentsGridControl_IdentificationCode => ResourceManager.GetString("InstrumentsGridControl_IdentificationCode", resourceCulture);

        internal static string InstrumentsGridControl_Note => ResourceManager.GetString("InstrumentsGridControl_Note", resourceCulture);

        internal static string InstrumentsGridControl_Person => ResourceManager.GetString("InstrumentsGridControl_Person", resourceCulture);

        internal static string InstrumentManagementView_Save => ResourceManager.GetString("InstrumentManagementView_Save", resourceCulture);

        internal static string CastByCollectiveDialog_Caption => ResourceManager.GetString("CastByCollectiveDialog_Caption", resourceCulture);

        internal static string CastByCollectiveDialog_NoRight => ResourceManager.GetString("CastByCollectiveDialog_NoRight", resourceCulture);
    }
}
