/*
 * Drives a picture viewer over one person's attachments. It loads them by person id, drops those
 * the current user may not see, adds grid columns for owner, public permission, sort, category and
 * the profile and signature flags, and publishes add, delete and save through the event
 * aggregator. LoadAttachments stores the person first, and the filter, the default owner and the
 * published events all read that stored person. Permission checks ask the current user's group in
 * the Person area, for the person's BesitzerGruppe or for an attachment's Owner. Write right is
 * needed to see hidden attachments and to edit any attachment.
 */
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.Services.Attachments.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Core.Forms.Grid;
    using Jalbeno.Core;
    using Framework.Annotations;
    using Framework.Enums;
    using Jalbeno.Core.Attachments;
    using Jalbeno.Core.Events;
    using Jalbeno.Core.Forms;
    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Base;
    using Jalbeno.DataClasses.Global;
    using Jalbeno.Framework.Composite.Events;

    public class PersonAttachmentPictureViewerController : AttachmentPictureViewerController,
        IPersonAttachmentPictureViewerController
    {
        /// <summary>
        /// The same service handed to the base, kept here with its person-specific type so
        /// SetSpecialUsage can call UpdateAttachment on other attachments.
        /// </summary>
        readonly IPersonAttachmentToolsService m_personAttachmentToolsService;
        readonly IEventAggregator m_eventAggregator;
        readonly IMessageService m_messageService;

        /// <summary>
        /// Set by LoadAttachments. When it is null, FilterLoadedAttachments and
        /// GetDefaultOwnerForNewGroup both return null, and published events carry a null Person.
        /// </summary>
        [CanBeNull]
        ts_DataPerson m_currentPerson;
        /// <summary>
        /// Category list fetched from the basic-data cache the first time the category lookup asks
        /// for its data source, then reused.
        /// </summary>
        ts_DataPersonAttachmentCategory_C m_attachmentCategories;

        /// <summary>
        /// Owner groups in the Person area on which the user has write right. The list is built on
        /// the first owner lookup and reused after that.
        /// </summary>
        [CanBeNull]
        List<ts_DataOwnerGroup> m_writeableGroups;

        public PersonAttachmentPictureViewerController(IPersonAttachmentToolsService personAttachmentToolsService,
            IEventAggregator eventAggregator, IMessageService messageService)
            : base(personAttachmentToolsService, messageService)
        {
            m_personAttachmentToolsService = personAttachmentToolsService;
            m_eventAggregator = eventAggregator;
            m_messageService = messageService;
        }

        public void LoadAttachments(ts_DataPerson person)
        {
            // The person is assigned before the id-based load, so anything that load triggers sees
            // the new person. A null person sets a null id and a null current person.
            m_currentPerson = person ;
            LoadAttachments(person?.PersonId);
        }

        /// <summary>
        /// Returns null, not an empty list, when no list came in or no person is loaded. Otherwise
        /// the user's permission on the person's BesitzerGruppe is looked up once and applied to
        /// every item through IsVisible. Each item must implement IPersonDataClassAttachment, as
        /// the cast requires.
        /// </summary>
        protected override IList<IDataClassAttachment> FilterLoadedAttachments([CanBeNull] IList<IDataClassAttachment> attachments)
        {
            if (attachments == null
                || m_currentPerson == null)
                return null;

            ts_DataPermission permission =
                ts_evt.Security.User.GetUserGroup(m_currentPerson.BesitzerGruppe, ts_DataPermission.ts_PermissionArea.Person);

            return attachments.Where(a => IsVisible((IPersonDataClassAttachment)a, permission)).ToList();
        }

        /// <summary>
        /// Read and Write attachments are always visible. Hide attachments are visible only when
        /// the permission exists and has write right. For example, a Hide attachment with a null
        /// permission returns false.
        /// </summary>
        bool IsVisible(IPersonDataClassAttachment attachment, [CanBeNull] ts_DataPermission permission)
        {
            switch (attachment.PublicPermission)
            {
                case PublicPermission.Read:
                case PublicPermission.Write:
                    return true;

                case PublicPermission.Hide:
                    if (permission == null
                        || !permission.HasWriteRight)
                        return false;

                    return true;

                default:
                    // Any PublicPermission value other than these three throws instead of picking
                    // visible or hidden.
                    throw UnexpectedEnumValueException.Build(attachment.PublicPermission);
            }
        }

        public override void AttachToAttachmentPictureViewer(AttachmentPictureViewer attachmentPictureViewer)
        {
            base.AttachToAttachmentPictureViewer(attachmentPictureViewer);

            // Runs after the base attach, so the handlers and columns are added to a viewer the
            // base has already taken over.
            SubscribeEvents(attachmentPictureViewer);
            InitializeAdditionalColumns(attachmentPictureViewer);
        }

        void SubscribeEvents(AttachmentPictureViewer attachmentPictureViewer)
        {
            attachmentPictureViewer.AttachmentAdded += AttachmentPictureViewerOnAttachmentAdded;
            attachmentPictureViewer.AttachmentDeleted += AttachmentPictureViewerOnAttachmentDeleted;
            attachmentPictureViewer.AttachmentSaved += AttachmentPictureViewerOnAttachmentSaved;
            attachmentPictureViewer.QueryIsAttachmentEditable += AttachmentPictureViewerOnQueryIsAttachmentEditable;
        }

        public override void DetachFromAttachmentPictureViewer()
        {
            // Handlers are removed from the same viewer they were added to before the base detach
            // runs. Without this, the viewer would keep calling this controller's handlers. The
            // null check covers a detach when no viewer is attached.
            if (AttachmentPictureViewer != null)
            {
                UnsubscribeEvents(AttachmentPictureViewer);
            }

            base.DetachFromAttachmentPictureViewer();
        }

        /// <summary>
        /// Person attachments report that a link requires an owner. GetDefaultOwnerForNewGroup
        /// below supplies the proposed owner.
        /// </summary>
        public override bool AttachmentLinkRequiresOwner => true;

        [CanBeNull]
        protected override ts_DataOwnerGroup GetDefaultOwnerForNewGroup()
        {
            if (m_currentPerson == null)
                return null;

            var permission = ts_evt.Security.User.GetUserGroup(m_currentPerson.BesitzerGruppe,
                ts_DataPermission.ts_PermissionArea.Person);

            if (permission != null && permission.HasWriteRight)
                return m_currentPerson.BesitzerGruppe;

            return ts_evt.Security.User.GetDefaultGroup(ts_DataPermission.ts_PermissionArea.Person);
        }

        void UnsubscribeEvents(AttachmentPictureViewer attachmentPictureViewer)
        {
            attachmentPictureViewer.AttachmentAdded -= AttachmentPictureViewerOnAttachmentAdded;
            attachmentPictureViewer.AttachmentDeleted -= AttachmentPictureViewerOnAttachmentDeleted;
            attachmentPictureViewer.AttachmentSaved -= AttachmentPictureViewerOnAttachmentSaved;
            attachmentPictureViewer.QueryIsAttachmentEditable -= AttachmentPictureViewerOnQueryIsAttachmentEditable;
        }

        /// <summary>
        /// Every add, delete and save in the viewer becomes a PersonAttachmentChangedEvent that
        /// carries the stored person, the attachment and the kind of change.
        /// </summary>
        void PublishPersonAttachmentChangeEvent(IDataClassAttachment attachment, AttachmentChangeType changeType)
        {
            m_eventAggregator.GetEvent<PersonAttachmentChangedEvent>().Publish(new PersonAttachmentChangedData
                                                                               {
                                                                                   Person = m_currentPerson,
                                                                                   Attachment = attachment,
                                                                                   ChangeType = changeType
                                                                               });
        }

        void AttachmentPictureViewerOnAttachmentSaved(object sender, AttachmentOperationEventArgs e)
        {
            PublishPersonAttachmentChangeEvent(e.Attachment, AttachmentChangeType.Updated);
        }

        void AttachmentPictureViewerOnAttachmentDeleted(object sender, AttachmentOperationEventArgs e)
        {
            PublishPersonAttachmentChangeEvent(e.Attachment, AttachmentChangeType.Deleted);
        }

        void AttachmentPictureViewerOnAttachmentAdded(object sender, AttachmentOperationEventArgs e)
        {
            PublishPersonAttachmentChangeEvent(e.Attachment, AttachmentChangeType.Added);
        }

        void AttachmentPictureViewerOnQueryIsAttachmentEditable(object sender, CancelAttachmentOperationEventArgs e)
        {
            // Editing is refused for anything that is not a person attachment. For person
            // attachments, it is refused unless the user has write right on that attachment's
            // Owner group in the Person area. Leaving Cancel untouched allows the edit.
            var attachment = e.Attachment as IPersonDataClassAttachment;
            if (attachment == null)
            {
                e.Cancel = true;
                return;
            }

            ts_DataPermission permission =
                ts_evt.Security.User.GetUserGroup(attachment.Owner, ts_DataPermission.ts_PermissionArea.Person);

            if (permission == null
                || !permission.HasWriteRight)
                e.Cancel = true;
        }

        /// <summary>
        /// The columns are appended in this order: owner, public permission, sort, category,
        /// profile picture, signature picture. The list replaces AdditionalColumns as a whole.
        /// </summary>
        void InitializeAdditionalColumns(AttachmentPictureViewer attachmentPictureViewer)
        {
            var additionalColumns = new List<IGridColumn>
                                    {
                                        GetOwnerColumn(),
                                        GetPublicPermissionColumn(),
                                        GetSortColumn(),
                                        GetAttachmentCategoryColumn(),
                                        GetProfilePictureColumn(),
                                        GetSignaturePictureColumn()
                                    };

            attachmentPictureViewer.AdditionalColumns = additionalColumns;
        }

        /// <summary>
        /// The lookup column shows the attachment's category, but its setter ignores the chosen
        /// value, so a selection in the grid never changes the attachment through this column.
        /// AllowNull lets the lookup hold no category.
        /// </summary>
        LookupGridColumn GetAttachmentCategoryColumn()
        {
            object GetAttachmentCategory(object attachment) => ((IPersonDataClassAttachment) attachment).AttachmentCategory;

            var attachmentCategoryColumn = new LookupGridColumn(
                "#AttachmentCategory#",
                Properties.Resources.PersonAttachmentPictureViewerController_CategoryColumn_Caption,
                typeof (ts_DataPersonAttachmentCategory),
                GetAttachmentCategory,
                (atta, value) => { },
                new GridColumnLookupConfiguration
                {
                    ColumnNames = "Name",
                    DisplayMember = "Name",
                    DynamicDataSource = data =>
                                        {
                                            var attachment = (IPersonDataClassAttachment) data;

                                            // The first lookup fills the shared category cache
                                            // field. Later lookups reuse it.
                                            if (m_attachmentCategories == null)
                                            {
                                                m_attachmentCategories =
                                                    ts_evt.BasicCache.GetData_C<ts_DataPersonAttachmentCategory_C>(
                                                        ts_BasicData.PersAttachCategory_C);
                                            }

                                            // If the attachment's current category is missing from
                                            // the cached list, the category is appended to a new
                                            // list, so the lookup can still show the current
                                            // value. The cached list itself stays unchanged.
                                            if (m_attachmentCategories.Contains(attachment.AttachmentCategory))
                                                return m_attachmentCategories;

                                            return m_attachmentCategories.Concat(new[] {attachment.AttachmentCategory})
                                                                         .ToList();
                                        },
                    AllowNull = true
                })
                                     {
                                         Width = 100
                                     };

            return attachmentCategoryColumn;
        }

        static GridColumn GetSortColumn()
        {
            // The setter unboxes to int, matching the column type typeof(int). The column's name
            // is "Sort" and its width is 30.
            object GetSortValue(object attachment) => ((IPersonDataClassAttachment) attachment).Sort;
            void SetSortValue(object attachment, object value) => ((IPersonDataClassAttachment) attachment).Sort = (int) value;
            return new GridColumn("#Sort#", Properties.Resources.PersonAttachmentPictureViewerController_SortColumn_Caption,
                typeof (int), GetSortValue, SetSortValue)
                   {
                       ColumnName = "Sort",
                       Width = 30
                   };
        }

        static EnumGridColumn<PublicPermission> GetPublicPermissionColumn()
        {
            // The setter casts the grid value back to PublicPermission. The column width is given
            // as 80 in the constructor call.
            void SetPublicPermissionValue(object attachment, object value) => ((IPersonDataClassAttachment) attachment).PublicPermission =
                (PublicPermission) value;

            object GetPublicPermissionValue(object attachment) => ((IPersonDataClassAttachment) attachment).PublicPermission;

            var publicPermissionGridColumn =
                new EnumGridColumn<PublicPermission>("#PublicPermission",
                    Properties.Resources.PersonAttachmentPictureViewerController_PublicPermissionColumn_Caption, 80, GetPublicPermissionValue,
                    SetPublicPermissionValue);

            publicPermissionGridColumn.ColumnName = "PublicPermission";

            return publicPermissionGridColumn;
        }

        LookupGridColumn GetOwnerColumn()
        {
            // Unlike the category column, this setter writes the chosen group to the attachment's
            // Owner.
            object GetOwnerValue(object attachment) => ((IPersonDataClassAttachment) attachment).Owner;
            void SetOwnerValue(object attachment, object value) => ((IPersonDataClassAttachment) attachment).Owner =
                (ts_DataOwnerGroup) value;

            var ownerGridColumn = new LookupGridColumn(
                "#Owner#",
                Properties.Resources.PersonAttachmentPictureViewerController_OwnerColumn_Caption,
                typeof (ts_DataOwnerGroup),
                GetOwnerValue,
                SetOwnerValue,
                new GridColumnLookupConfiguration
                {
                    ColumnNames = "Name",
                    DisplayMember = "Name",
                    DynamicDataSource = data =>
                                        {
                                            var attachment = (IPersonDataClassAttachment) data;

                                            // The writable list is built once. It keeps the user
                                            // groups in the Person area that have write right, and
                                            // takes the OwnerGroup of each.
                                            if (m_writeableGroups == null)
                                            {
                                                m_writeableGroups =
                                                    ts_evt.Security.User.UserGroups
                                                          .Where(
                                                              ug => ug.PermissionArea == ts_DataPermission.ts_PermissionArea.Person
                                                                    && ug.HasWriteRight)
                                                          .Select(ug => ug.OwnerGroup)
                                                          .ToList();
                                            }

                                            // An attachment whose current owner is not writable
                                            // still gets its owner appended to a new list, so the
                                            // lookup can display it. The cached list is left as it
                                            // is.
                                            if (m_writeableGroups.Contains(attachment.Owner))
                                                return m_writeableGroups;

                                            return m_writeableGroups.Concat(new[] {attachment.Owner}).ToList();
                                        }
                });
            ownerGridColumn.ColumnName = "Owner";
            ownerGridColumn.Width = 100;

            return ownerGridColumn;
        }

        IGridColumn GetProfilePictureColumn()
        {
            // The cell is true only when SpecialUsages equals ProfilePicture. Setting it goes
            // through SetSpecialUsage, which also clears the flag on the other attachments.
            object GetProfilePictureValue(object attachment)
                => ((IPersonDataClassAttachment) attachment).SpecialUsages == SpecialUsages.ProfilePicture;

            return new GridColumn(
                "#ProfilePicture#",
                Properties.Resources.PersonAttachmentPictureViewerController_ProfilePictureColumn_Caption,
                typeof (bool),
                GetProfilePictureValue,
                (attachment, value) => SetSpecialUsage(
                    (IPersonDataClassAttachment) attachment,
                    SpecialUsages.ProfilePicture,
                    (bool) value))
                   {
                       // The column is narrow and cannot be sorted or filtered. The ImageMap pairs
                       // 1 with the person icon and 0 with an empty image. DynamicAllowEditing
                       // allows editing only on picture attachments.
                       Width = 35,
                       AllowSort = DefaultBoolean.False,
                       AllowFilter = false,
                       ImageMap = new Dictionary<int, System.Drawing.Image>
                                  {
                                      {1, ImageResources.Person_16x16},
                                      {0, ImageResources.Empty}
                                  },
                       DynamicAllowEditing = IsPicture
                   };
        }

        /// <summary>
        /// True only for attachments whose FileType is Picture. The profile and signature columns
        /// use it so those flags can be changed only on pictures.
        /// </summary>
        static bool IsPicture(object attachment) => ((IDataClassAttachment)(IPersonDataClassAttachment) attachment).FileType == KnownFileType.Picture;

        IGridColumn GetSignaturePictureColumn()
        {
            // This is the same scheme as the profile column, for SpecialUsages.SignaturePicture,
            // with the edit glyph as its image.
            object GetSignaturePictureValue(object attachment)
                => ((IPersonDataClassAttachment) attachment).SpecialUsages == SpecialUsages.SignaturePicture;

            return new GridColumn(
                "#SignaturePicture#",
                Properties.Resources.PersonAttachmentPictureViewerController_SignaturePictureColumn_Caption,
                typeof (bool),
                GetSignaturePictureValue,
                (attachment, value) => SetSpecialUsage(
                    (IPersonDataClassAttachment) attachment,
                    SpecialUsages.SignaturePicture,
                    (bool) value))
                   {
                       Width = 35,
                       AllowSort = DefaultBoolean.False,
                       AllowFilter = false,
                       ImageMap = new Dictionary<int, System.Drawing.Image>
                                  {
                                      {1, ImageResources.EditGlyph},
                                      {0, ImageResources.Empty}
                                  },
                       DynamicAllowEditing = IsPicture
                   };
        }

        /// <summary>
        /// Sets the usage, or clears it to null, on the given attachment. Clearing stops there,
        /// with no save and no reread. Setting makes the usage exclusive: every other loaded person
        /// attachment with the same usage and a different Id is cleared and saved through
        /// UpdateAttachment, and then the viewer rereads its data. For example, if A holds
        /// ProfilePicture and B is set, A is cleared and saved and B gets the flag. The given
        /// attachment itself is not saved here.
        /// </summary>
        void SetSpecialUsage(IPersonDataClassAttachment attachment, SpecialUsages specialUsage, bool setOrUnset)
        {
            attachment.SpecialUsages = setOrUnset
                                           ? specialUsage
                                           : default(SpecialUsages?);

            if (setOrUnset)
            {
                // Only when setting ProfilePicture on an attachment whose permission is neither
                // Read nor Write is the user asked whether to make it Read. Because of
                // short-circuit evaluation, no question appears in any other case. On Yes, the
                // permission becomes Read, and on No it stays as it was.
                if (specialUsage == SpecialUsages.ProfilePicture
                    && attachment.PublicPermission != PublicPermission.Read
                    && attachment.PublicPermission != PublicPermission.Write
                    && m_messageService.AskYesNoQuestion(string.Format(Properties.Resources.PersonAttachmentPictureViewerController_SetSpecialUsage_PublicPermissionQuestion,
                                                                 PublicPermission.Read.ConvertToString())) == MessageServiceResult.Yes)
                {
                    attachment.PublicPermission = PublicPermission.Read;
                }

                // The match uses Id instead of reference, so the attachment being set is skipped
                // even if the viewer holds a different object for it.
                foreach (var a in AttachmentPictureViewer.Data.OfType<IPersonDataClassAttachment>()
                                                         .Where(a => a.SpecialUsages == specialUsage && a.Id != attachment.Id))
                {
                    a.SpecialUsages = default(SpecialUsages?);
                    m_personAttachmentToolsService.UpdateAttachment(a);
                }

                AttachmentPictureViewer.RereadData();
            }
        }
    }
}
