/*
 * Works on score resources and their note resource objects for the library forms: it lists and
 * mails attachments, deletes objects or whole resources, prints labels, and builds automatic codes
 * or numbered new objects from format strings. Deletion first checks locks, borrows and stored
 * attachments, and asks the user through the message service. If the user agrees, it may mark the
 * object inactive instead of deleting it. Three settings are read lazily into nullable fields or a
 * string, and are written back only when the value changes. The automatic code format, however, is
 * written on every set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Common.Logging;
using JetBrains.Annotations;
using Jalbeno.Core;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.BarCode;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.Forms.Printing;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Mail;
using Jalbeno.Library.Forms.Notes;

namespace Jalbeno.Library.Forms
{
    /// <summary>
    /// All cached setting values live per instance. A change made elsewhere is only seen through
    /// GetAutomaticCodeFormatString(true); the boolean caches are never reloaded once they are
    /// filled.
    /// </summary>
    public class LibraryService : ILibraryService
    {
        /// <summary>
        /// Matches the literal placeholder "[value]" in any letter case; for example "A-[VALUE]"
        /// with numbering value 7 becomes "A-7".
        /// </summary>
        private static readonly Regex ValueRegex = new Regex(@"\[value\]", RegexOptions.IgnoreCase);

        private readonly ILog m_log;
        private readonly ISettingsService m_settingsService;
        private readonly IScoreAttachmentToolsService m_scoreAttachmentToolsService;
        private readonly IMailerService m_mailerService;
        private readonly IBarCodeGeneratorService m_barCodeGeneratorService;
        /// <summary>
        /// An empty string counts as not loaded, so an empty stored format is read again from the
        /// global settings on every call.
        /// </summary>
        private string m_automaticCodeFormatString;

        /// <summary>
        /// Null means the global setting has not been read yet; the same holds for the next two
        /// nullable fields.
        /// </summary>
        private bool? m_setAutomaticCodeInName;

        private bool? m_setAutomaticCodeInCode;

        private bool? m_showAutomaticallyAddScoreResourceObjectsDialog;
        /// <summary>
        /// Per-user setting location used by ShowAutomaticallyAddScoreResourceObjectsDialog, unlike
        /// the global "WorkSetting" keys used for the automatic code.
        /// </summary>
        private static readonly SettingsInfo ShowAutomaticallyAddScoreResourceObjectsDialogSettingsInfo =
            new SettingsInfo
            {
                Section = "NotesPage",
                Key = "ShowAutomaticallyAddScoreResourceObjectsDialog"
            };

        private readonly IMessageService m_messageService;

        public LibraryService(ILog log, IScoreAttachmentToolsService scoreAttachmentToolsService, IMailerService mailerService, IBarCodeGeneratorService barCodeGeneratorService, ISettingsService settingsService, IMessageService messageService)
        {
            this.m_log = log;
            this.m_scoreAttachmentToolsService = scoreAttachmentToolsService;
            this.m_mailerService = mailerService;
            this.m_barCodeGeneratorService = barCodeGeneratorService;
            this.m_settingsService = settingsService;
            this.m_messageService = messageService;
        }

        /// <summary>
        /// Returns an empty sequence for unsaved objects, for an unconfigured attachment service
        /// and for a failed lookup, so callers cannot tell a failure from an object without
        /// attachments.
        /// </summary>
        public IEnumerable<IScoreDataClassAttachment> GetAttachments(ts_DataNoteResourceObject noteResourceObject)
        {
            if (noteResourceObject.IsNew || !this.m_scoreAttachmentToolsService.IsConfigured())
            {
                return Enumerable.Empty<IScoreDataClassAttachment>();
            }

            var result = this.m_scoreAttachmentToolsService.GetAttachments(noteResourceObject);

            if (!result.Success)
            {
                return Enumerable.Empty<IScoreDataClassAttachment>();
            }

            return result.ReturnValue;
        }

        public void SendAttachmentsToBorrowers(IList<ts_DataNoteResourceObject> noteResourceObjects)
        {
            if (!this.m_scoreAttachmentToolsService.IsConfigured())
                return;

            // Flattens every borrow of every given object and keeps only borrows with no end date,
            // which are still open. Distinct then leaves one entry per person, so a person
            // borrowing three objects gets one mail.
            var borrowers = noteResourceObjects
                .SelectMany(dataNoteResourceObject => dataNoteResourceObject.Borrows, (dataNoteResourceObject, borrow) => new { dataNoteResourceObject, borrow })
                .Where(b => !b.borrow.EndDate.HasValue)
                .Select(b => b.borrow.Person)
                .Distinct()
                .ToList();

            // Stays null when the attachment lookup fails, and the mail is then still sent without
            // attachments.
            List<AttachmentInfo> attachmentInfos = null;
            var attachmentResult = this.m_scoreAttachmentToolsService.GetAttachments(noteResourceObjects);
            if (attachmentResult.Success)
            {
                // Attachments whose data cannot be loaded are dropped silently; each remaining one
                // is sent under its original file name.
                attachmentInfos = attachmentResult.ReturnValue
                    .Select(attachment => new { attachment, operationResult = this.m_scoreAttachmentToolsService.GetAttachmentData(attachment, true) })
                    .Where(b => b.operationResult.Success)
                    .Select(b => new AttachmentInfo { DisplayName = b.attachment.OriginalFileName, Stream = b.operationResult.ReturnValue })
                    .ToList();
            }

            this.m_mailerService.SendMailTo(borrowers, attachments: attachmentInfos);
        }

        /// <summary>
        /// Returns true only when the object was really deleted. Checks run in order: a locked
        /// object is refused without a message, then any borrow (open or ended) blocks deletion,
        /// then stored attachments block it.
        /// </summary>
        public bool DeleteNoteResourceObject(ts_DataNoteResourceObject noteResourceObject)
        {
            if (noteResourceObject.IsLocked)
            {
                return false;
            }

            if (noteResourceObject.Borrows.Count > 0)
            {
                // Inactive objects, or objects with an open borrow return, only get a notice;
                // otherwise the user may choose to deactivate the object, and it is saved at once.
                if (noteResourceObject.IsInactive || noteResourceObject.HasOpenBorrowReturn)
                {
                    this.m_messageService.ShowInformation(Properties.Resources.LibraryService_DeleteNoteResourceObject_CantDeleteText1);
                }
                else
                {
                    var result1 = this.m_messageService.AskYesNoQuestion(Properties.Resources.LibraryService_DeleteNoteResourceObject_CantDeleteText2);
                    if (result1 == MessageServiceResult.Yes)
                    {
                        noteResourceObject.IsInactive = true;
                        noteResourceObject.Save();
                    }
                }

                return false;
            }

            if (this.m_scoreAttachmentToolsService.IsConfigured())
            {
                // A failed check only shows an error; the method still goes on to count the
                // attachment rows in the database below.
                if (!this.m_scoreAttachmentToolsService.HasAttachments(noteResourceObject).Success)
                {
                    this.m_messageService.ShowError(Properties.Resources.LibraryService_DeleteNoteResourceObject_AttachmentServiceCheckFailed);
                }

                // Counts attachment records stored for this object in the database, independent of
                // the result of HasAttachments above.
                if (new ts_DataResourceObjectAttachment_C(ts_evt.aktConnection, noteResourceObject).Count > 0)
                {
                    if (noteResourceObject.IsInactive)
                    {
                        this.m_messageService.ShowInformation(Properties.Resources.LibraryService_DeleteNoteResourceObject_CantDeleteText3);
                    }
                    else
                    {
                        var result1 = this.m_messageService.AskYesNoQuestion(Properties.Resources.LibraryService_DeleteNoteResourceObject_SetInactiveInsteadOfDeleteQuestion);
                        if (result1 == MessageServiceResult.Yes)
                        {
                            noteResourceObject.IsInactive = true;
                            noteResourceObject.Save();
                        }
                    }

                    return false;
                }
            }

            if (!noteResourceObject.Delete())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only when the resource itself was deleted. Example: 5 objects, 2 not
        /// deletable, user answers yes: the 3 others are deleted, Count is set to 2, the resource
        /// is saved and false is returned. With no objects a plain yes/no question is asked. If
        /// every object is deletable, a stronger confirmation is required.
        /// </summary>
        public bool DeleteNoteResource(ts_DataNoteResource noteResource)
        {
            bool deleteResource;

            var resourceObjects = new ts_DataNoteResourceObject_C(ts_evt.aktConnection, noteResource);
            // Starts empty so that Except and Count below also work when the resource has no
            // objects.
            IList<ts_DataNoteResourceObject> notDeletableResourceObjects = new List<ts_DataNoteResourceObject>(resourceObjects.Count);
            if (resourceObjects.Count > 0)
            {
                notDeletableResourceObjects = GetNotDeletableResourceObjects(resourceObjects);

                if (notDeletableResourceObjects.Count > 0)
                {
                    // When no object can be deleted there is nothing to offer, so only a notice is
                    // shown and deleteResource stays false.
                    if (notDeletableResourceObjects.Count == resourceObjects.Count)
                    {
                        deleteResource = false;
                        this.m_messageService.ShowInformation(string.Format(Properties.Resources.LibraryService_DeleteNoteResource_CantDeleteText1, noteResource.Name), Properties.Resources.LibraryService_DeleteNoteResource_CantDeleteCaption);
                    }
                    else
                    {
                        var result = this.m_messageService.AskYesNoQuestion(string.Format(Properties.Resources.LibraryService_DeleteNoteResource_CantDeleteText2, noteResource.Name), Properties.Resources.LibraryService_DeleteNoteResource_CantDeleteCaption);
                        deleteResource = result == MessageServiceResult.Yes;
                    }
                }
                else
                {
                    deleteResource = this.m_messageService.AskConfirmationQuestion(string.Format(Properties.Resources.LibraryService_DeleteNoteResource_WannaDeleteText1, noteResource.Name), Properties.Resources.LibraryService_DeleteNoteResource_WannaDeleteCaption, Properties.Resources.LibraryService_DeleteNoteResource_WannaDeleteConfirmation);
                }
            }
            else
            {
                deleteResource = this.m_messageService.AskYesNoQuestion(string.Format(Properties.Resources.LibraryService_DeleteNoteResource_WannaDeleteText2, noteResource.Name)) == MessageServiceResult.Yes;
            }

            if (deleteResource)
            {
                // Only objects that passed the checks are deleted; their individual Delete results
                // are not checked.
                foreach (var resourceObject in resourceObjects.Except(notDeletableResourceObjects))
                {
                    resourceObject.Delete();
                }

                // The resource is removed only when no object had to be kept; the basic cache is
                // cleared afterwards.
                if (notDeletableResourceObjects.Count == 0)
                {
                    noteResource.Delete();
                    ts_evt.BasicCache.Clear();

                    return true;
                }

                // Keeps the resource's Count equal to the number of objects left behind.
                if (noteResource.Count != notDeletableResourceObjects.Count)
                {
                    noteResource.Count = notDeletableResourceObjects.Count;
                }
            }

            // Reached when the user declines or when objects had to be kept; in both cases the
            // resource is saved and false is returned.
            noteResource.Save();

            return false;
        }

        /// <summary>
        /// First collects locked or borrowed objects. Then it loads attachments for the rest in one
        /// query and groups them by object id. The lookup returns an empty sequence for ids it
        /// lacks, and it holds only the remaining objects, so no object is added twice.
        /// </summary>
        private static IList<ts_DataNoteResourceObject> GetNotDeletableResourceObjects(ts_DataNoteResourceObject_C resourceObjectsToCheck)
        {
            var notDeletableResourceObjects = new List<ts_DataNoteResourceObject>(resourceObjectsToCheck.Count);
            notDeletableResourceObjects.AddRange(resourceObjectsToCheck.Where(o => o.IsLocked || o.Borrows.Count > 0));

            if (resourceObjectsToCheck.Count > notDeletableResourceObjects.Count)
            {
                var objectsToCheckAttachments = new ts_DataResourceObjectAttachment_C(ts_evt.aktConnection, resourceObjectsToCheck.Except(notDeletableResourceObjects).ToList());
                var attachmentsPathsByResObjId = objectsToCheckAttachments.ToLookup(o => o.ResourceObjectId);
                notDeletableResourceObjects.AddRange(resourceObjectsToCheck.Where(resourceObject => attachmentsPathsByResObjId[resourceObject.ResourceObjectId].Any()));
            }

            return notDeletableResourceObjects;
        }

        public bool AreAttachmentsSupported => this.m_scoreAttachmentToolsService.IsConfigured();

        /// <summary>
        /// The dialog edits the fresh settings object it is given; after OK that same instance is
        /// passed to the model. Cancelling returns without printing.
        /// </summary>
        public void PrintLabels(List<ts_DataNoteResourceObject> notes)
        {
            var printLabelsSettingsDialog = Dependency.Resolve<PrintLabelsSettingsDialog>();
            var noteResourceObjectsPrintLabelsModel = Dependency.Resolve<NoteResourceObjectsPrintLabelsModel>();
            printLabelsSettingsDialog.Configure(noteResourceObjectsPrintLabelsModel);
            var printLabelsSettings = new PrintLabelsSettings();
            printLabelsSettingsDialog.Settings = printLabelsSettings;

            if (printLabelsSettingsDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Produces a bar code image for each object through its ResourceObjectConverter; it is
            // used by the image field converter passed as the second factory.
            var barCodeImageGetter = new BarCodeImageGetter<ts_DataNoteResourceObject, ResourceObjectConverter>(o => new ResourceObjectConverter(o), this.m_barCodeGeneratorService);
            noteResourceObjectsPrintLabelsModel.PrintLabels(printLabelsSettings, notes,
                delegate(IList<ts_DataNoteResourceObject> n) { return new ResourceObjectConverter(n); },
                delegate(IList<ts_DataNoteResourceObject> n) { return new ImageFieldConverter<ts_DataNoteResourceObject>(n, barCodeImageGetter); });
        }

        /// <summary>
        /// Returns an empty string when no format is configured. MoveNext puts the converter on the
        /// single note before the format is evaluated.
        /// </summary>
        public string GetAutomaticCode(ts_DataNoteResourceObject note)
        {
            var automaticCodeFormatString = this.GetAutomaticCodeFormatString(false);
            if (string.IsNullOrEmpty(automaticCodeFormatString))
            {
                return string.Empty;
            }

            var code = new ResourceObjectConverter(note);
            code.MoveNext();
            return code.EvaluateString(automaticCodeFormatString);
        }

        public bool IsAutomaticCodeFormatSetup()
        {
            return !string.IsNullOrEmpty(this.GetAutomaticCodeFormatString(false));
        }

        public string GetAutomaticCodeFormatString(bool flushCache)
        {
            // The non-short-circuit | evaluates both sides; the setting is reloaded when the cache
            // is empty or when flushCache is true.
            if ((string.IsNullOrEmpty(this.m_automaticCodeFormatString)) | flushCache)
            {
                this.m_automaticCodeFormatString = ts_DataSetting_C.GetGlobalSetting("WorkSetting", "AutomaticCodeFormat", string.Empty);
            }

            return this.m_automaticCodeFormatString;
        }

        /// <summary>
        /// The getter reads the global setting once, with false as default. The setter writes only
        /// on a change. Because null differs from both true and false, the first set before any get
        /// always writes.
        /// </summary>
        public bool SetAutomaticCodeInName
        {
            get
            {
                if (!this.m_setAutomaticCodeInName.HasValue)
                {
                    this.m_setAutomaticCodeInName = ts_DataSetting_C.GetGlobalSetting("WorkSetting", "SetAutomaticCodeInName", false);
                }

                return this.m_setAutomaticCodeInName.Value;
            }
            set
            {
                if (this.m_setAutomaticCodeInName != value)
                {
                    this.m_setAutomaticCodeInName = value;
                    ts_DataSetting_C.SetGlobalSetting("WorkSetting", "SetAutomaticCodeInName", this.m_setAutomaticCodeInName.Value);
                }
            }
        }

        public bool SetAutomaticCodeInCode
        {
            get
            {
                if (!this.m_setAutomaticCodeInCode.HasValue)
                {
                    this.m_setAutomaticCodeInCode = ts_DataSetting_C.GetGlobalSetting("WorkSetting", "SetAutomaticCodeInCode", false);
                }

                return this.m_setAutomaticCodeInCode.Value;
            }
            set
            {
                if (this.m_setAutomaticCodeInCode != value)
                {
                    this.m_setAutomaticCodeInCode = value;
                    ts_DataSetting_C.SetGlobalSetting("WorkSetting", "SetAutomaticCodeInCode", this.m_setAutomaticCodeInCode.Value);
                }
            }
        }
        /// <summary>
        /// Stored as a user setting through the settings service rather than as a global setting;
        /// it is cached and written in the same way as the properties above.
        /// </summary>
        public bool ShowAutomaticallyAddScoreResourceObjectsDialog
        {
            get
            {
                if (!this.m_showAutomaticallyAddScoreResourceObjectsDialog.HasValue)
                {
                    this.m_showAutomaticallyAddScoreResourceObjectsDialog = this.m_settingsService.GetUserSetting(ShowAutomaticallyAddScoreResourceObjectsDialogSettingsInfo, false);
                }

                return this.m_showAutomaticallyAddScoreResourceObjectsDialog.Value;
            }
            set
            {
                if (this.m_showAutomaticallyAddScoreResourceObjectsDialog != value)
                {
                    this.m_showAutomaticallyAddScoreResourceObjectsDialog = value;
                    this.m_settingsService.SetUserSetting(ShowAutomaticallyAddScoreResourceObjectsDialogSettingsInfo, this.m_showAutomaticallyAddScoreResourceObjectsDialog.Value);
                }
            }
        }

        /// <summary>
        /// Creates parameters.Count new objects; a count of zero or less returns true without doing
        /// anything. Example: SignatureFormat "Copy [value]", SignatureStart 3, Count 2 gives the
        /// names "Copy 3" and "Copy 4". A failed save is logged and the loop goes on; the result is
        /// false if any save failed.
        /// </summary>
        public bool AddScoreResourceObjects(ts_DataNoteResource scoreResource, ScoreResourceObjectCreationParameters parameters)
        {
            if (parameters.Count <= 0)
            {
                return true;
            }

            // The converter is placed on the score resource once, so format fields refer to the
            // resource's own data for every new object.
            var scoreResourceConverter = new NoteResourceConverter(scoreResource);
            scoreResourceConverter.MoveNext();

            ts_DataResourceObjectCondition condition = null;
            if (parameters.ConditionId.HasValue)
            {
                // The condition is looked up once and shared by all created objects; without a
                // ConditionId it stays null.
                condition = ts_evt.BasicCache.GetDataByPK<ts_DataResourceObjectCondition>(ts_BasicData.ResourceObjectCondition, parameters.ConditionId.Value);
            }

            var hasError = false;
            for (var i = 0; i < parameters.Count; i++)
            {
                var resourceObject = ts_evt.DataCache.GetDataNew<ts_DataNoteResourceObject_C, ts_DataNoteResourceObject>();
                resourceObject.Resource = scoreResource;
                resourceObject.Name = EvaluateScoreResourceObjectCreationFormat(parameters.SignatureFormat, parameters.SignatureStart + i, scoreResourceConverter);
                resourceObject.IdentificationCode = EvaluateScoreResourceObjectCreationFormat(parameters.CodeFormat, parameters.CodeStart + i, scoreResourceConverter);
                resourceObject.Condition = condition;
                try
                {
                    resourceObject.Save();
                }
                catch (Exception ex)
                {
                    this.m_log.Error(m => m("Save data failed."), ex);
                    hasError = true;
                }
            }

            scoreResource.NoteResourceObjects = null;

            return !hasError;
        }

        /// <summary>
        /// A null or empty format gives null, which leaves Name or IdentificationCode unset.
        /// Converter fields are evaluated first, and then each "[value]" is replaced by the
        /// numbering value.
        /// </summary>
        private static string EvaluateScoreResourceObjectCreationFormat([CanBeNull] string format, int numberingValue, [NotNull] IConverter converter)
        {
            if (string.IsNullOrEmpty(format))
            {
                return null;
            }

            var evaluatedString = converter.EvaluateString(format);

            return ValueRegex.Replace(evaluatedString, numberingValue.ToString());
        }

        /// <summary>
        /// Unlike the boolean settings, this writes on every call, even if the value has not
        /// changed. Setting an empty value makes later reads go back to the stored setting each
        /// time.
        /// </summary>
        public void SetAutomaticCodeFormatString(string value)
        {
            this.m_automaticCodeFormatString = value;
            ts_DataSetting_C.SetGlobalSetting("WorkSetting", "AutomaticCodeFormat", value);
        }

        private bool DeleteNoteResourceObjectAttachments(ts_DataNoteResourceObject noteResourceObject)
        {
            var attachmentDeleteResult = this.m_scoreAttachmentToolsService.DeleteAttachments(noteResourceObject);
            return attachmentDeleteResult.Success;
        }
    }
}
