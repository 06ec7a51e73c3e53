namespace Jalbeno.Library.Forms.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("Jalbeno.Library.Forms.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string CostumePartCopy_Extension => ResourceManager.GetString("CostumePartCopy_Extension", resourceCulture);

        internal static string LibraryService_DeleteNoteResourceObject_AttachmentServiceCheckFailed => ResourceManager.GetString("LibraryService_DeleteNoteResourceObject_AttachmentServiceCheckFailed", resourceCulture);

        internal static string LibraryService_DeleteNoteResourceObject_CantDeleteText1 => ResourceManager.GetString("LibraryService_DeleteNoteResourceObject_CantDeleteText1", resourceCulture);

        internal static string LibraryService_DeleteNoteResourceObject_CantDeleteText2 => ResourceManager.GetString("LibraryService_DeleteNoteResourceObject_CantDeleteText2", resourceCulture);

        internal static string LibraryService_DeleteNoteResourceObject_CantDeleteText3 => ResourceManager.GetString("LibraryService_DeleteNoteResourceObject_CantDeleteText3", resourceCulture);

        internal static string LibraryService_DeleteNoteResourceObject_SetInactiveInsteadOfDeleteQuestion => ResourceManager.GetString("LibraryService_DeleteNoteResourceObject_SetInactiveInsteadOfDeleteQuestion", resourceCulture);

        internal static string LibraryService_DeleteNoteResource_CantDeleteCaption => ResourceManager.GetString("LibraryService_DeleteNoteResource_CantDeleteCaption", resourceCulture);

        internal static string LibraryService_DeleteNoteResource_CantDeleteText1 => ResourceManager.GetString("LibraryService_DeleteNoteResource_CantDeleteText1", resourceCulture);

        internal static string LibraryService_DeleteNoteResource_CantDeleteText2 => ResourceManager.GetString("LibraryService_DeleteNoteResource_CantDeleteText2", resourceCulture);

        internal static string LibraryService_DeleteNoteResource_WannaDeleteCaption => ResourceManager.GetString("LibraryService_DeleteNoteResource_WannaDeleteCaption", resourceCulture);

        internal static string LibraryService_DeleteNoteResource_WannaDeleteConfirmation => ResourceManager.GetString("LibraryService_DeleteNoteResource_WannaDeleteConfirmation", resourceCulture);

        internal static string LibraryService_DeleteNoteResource_WannaDeleteText1 => ResourceManager.GetString("LibraryService_DeleteNoteResource_WannaDeleteText1", resourceCulture);

        internal static string LibraryService_DeleteNoteResource_WannaDeleteText2 => ResourceManager.GetString("LibraryService_DeleteNoteResource_WannaDeleteText2", resourceCulture);

        internal static string NoteResourceObjectAttachmentsPage_Caption => ResourceManager.GetString("NoteResourceObjectAttachmentsPage_Caption", resourceCulture);

        internal static string NoteResourceObjectBorrowHistoryPage_Caption => ResourceManager.GetString("NoteResourceObjectBorrowHistoryPage_Caption", resourceCulture);

        internal static string NoteResourceObjectBorrowHistoryPage_EndDateColumnCaption => ResourceManager.GetString("NoteResourceObjectBorrowHistoryPage_EndDateColumnCaption", resourceCulture);

        internal static string NoteResourceObjectBorrowHistoryPage_NoteColumnCaption => ResourceManager.GetString("NoteResourceObjectBorrowHistoryPage_NoteColumnCaption", resourceCulture);

        internal static string NoteResourceObjectBorrowHistoryPage_PersonColumnCaption => ResourceManager.GetString("NoteResourceObjectBorrowHistoryPage_PersonColumnCaption", resourceCulture);

        internal static string NoteResourceObjectBorrowHistoryPage_StartDateColumnCaption => ResourceManager.GetString("NoteResourceObjectBorrowHistoryPage_StartDateColumnCaption", resourceCulture);

        internal static string NoteResourceObjectGeneralPage_Caption => ResourceManager.GetString("NoteResourceObjectGeneralPage_Caption", resourceCulture);

        internal static string WorkVersionNotesPage_AddNoteResourceDialogCaption => ResourceManager.GetString("WorkVersionNotesPage_AddNoteResourceDialogCaption", resourceCulture);

        internal static string WorkVersionNotesPage_AddNoteResourceDialogDescription => ResourceManager.GetString("WorkVersionNotesPage_AddNoteResourceDialogDescription", resourceCulture);

        internal static string WorkVersionNotesPage_AddNoteResourceDialogText => ResourceManager.GetString("WorkVersionNotesPage_AddNoteResourceDialogText", resourceCulture);

        internal static string WorkVersionNotesPage_AddNoteResource_NoCategory_Information => ResourceManager.GetString("WorkVersionNotesPage_AddNoteResource_NoCategory_Information", resourceCulture);

        internal static string WorkVersionNotesPage_AddScoreResourceObjectsFailed => ResourceManager.GetString("WorkVersionNotesPage_AddScoreResourceObjectsFailed", resourceCulture);

        internal static string WorkVersionNotesPage_AttachmentViewerDialogCaption => ResourceManager.GetString("WorkVersionNotesPage_AttachmentViewerDialogCaption", resourceCulture);

        internal static string WorkVersionNotesPage_AttachmentsButtonCaption => ResourceManager.GetString("WorkVersionNotesPage_AttachmentsButtonCaption", resourceCulture);

        internal static string WorkVersionNotesPage_AutomaticCodeColumnCaption => ResourceManager.GetString("WorkVersionNotesPage_AutomaticCodeColumnCaption", resourceCulture);

        internal static string WorkVersionNotesPage_Caption => ResourceManager.GetString("WorkVersionNotesPage_Caption", resourceCulture);

        internal static string WorkVersionNotesPage_ChangeNoteDialogText => ResourceManager.GetString("WorkVersionNotesPage_ChangeNoteDialogText", resourceCulture);

        internal static string WorkVersionNotesPage_ChangeNoteDialogTitle => ResourceManager.GetString("WorkVersionNotesPage_ChangeNoteDialogTitle", resourceCulture);

        internal static string WorkVersionNotesPage_ConditionColumnCaption => ResourceManager.GetString("WorkVersionNotesPage_ConditionColumnCaption", resourceCulture);

        internal static string WorkVersionNotesPage_EditSettingsDialogCaption => ResourceManager.GetString("WorkVersionNotesPage_EditSettingsDialogCaption", resourceCulture);

        internal static string WorkVersionNotesPage_IdColumnCaption => ResourceManager.GetString("WorkVersionNotesPage_IdColumnCaption", resourceCulture);

        internal static string WorkVersionNotesPage_IdentificationCodeColumnCaption => ResourceManager.GetString("WorkVersionNotesPage_IdentificationCodeColumnCaption", resourceCulture);

        internal static string WorkVersionNotesPage_IsInactiveColumnCaption => ResourceManager.GetString("WorkVersionNotesPage_IsInactiveColumnCaption", resourceCulture);

        internal static string WorkVersionNotesPage_IsSignedColumnCaption => ResourceManager.GetString("WorkVersionNotesPage_IsSignedColumnCaption", resourceCulture);

        internal static string WorkVersionNotesPage_NameColumnCaption => ResourceManager.GetString("WorkVersionNotesPage_NameColumnCaption", resourceCulture);

        internal static string WorkVersionNotesPage_NoteColumnCaption => ResourceManager.GetString("WorkVersionNotesPage_NoteColumnCaption", resourceCulture);

        internal static string WorkVersionNotesPage_PrintLabels => ResourceManager.GetString("WorkVersionNotesPage_PrintLabels", resourceCulture);

        internal static string WorkVersionNotesPage_ResourceValueColumnCaption => ResourceManager.GetString("WorkVersionNotesPage_ResourceValueColumnCaption", resourceCulture);

        internal static string WorkVersionNotesPage_ShowDetailsText => ResourceManager.GetString("WorkVersionNotesPage_ShowDetailsText", resourceCulture);

        internal static string WorkVersionNotesPage_ShowNoteResourceObjectDetails_SaveRequired => ResourceManager.GetString("WorkVersionNotesPage_ShowNoteResourceObjectDetails_SaveRequired", resourceCulture);
    }
}
