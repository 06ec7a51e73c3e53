/*
 * Keeps the parent id and the viewer currently attached, and sends the loading, adding, saving and
 * deleting of that parent's attachments through the attachment tools service. Each service call
 * returns a result whose Success flag decides between using ReturnValue and showing Message
 * through the message service. LoadAttachments has to run first, because AddAttachment needs the
 * parent id it stores. Calls also work with no viewer attached: results are then not shown, and
 * save and delete skip the editability check.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalbeno.Core.Attachments;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.Forms
{
    /// <summary>
    /// Loads the attachments of one parent through its attachment tools service into the attached viewer, and adds,
    /// saves and deletes them there; the viewer's QueryIsAttachmentEditable decides whether an attachment may change.
    /// </summary>
    public abstract class AttachmentPictureViewerController : IAttachmentPictureViewerController
    {
        private readonly IAttachmentToolsService m_attachmentToolsService;
        private readonly IMessageService m_messageService;

        protected AttachmentPictureViewerController(IAttachmentToolsService attachmentToolsService, IMessageService messageService)
        {
            m_attachmentToolsService = attachmentToolsService;
            m_messageService = messageService;
        }

        public AttachmentPictureViewer AttachmentPictureViewer { get; private set; }

        public int? AttachmentParentId { get; private set; }

        public virtual bool AttachmentLinkRequiresOwner => false;

        public virtual void AttachToAttachmentPictureViewer(AttachmentPictureViewer attachmentPictureViewer)
        {
            AttachmentPictureViewer = attachmentPictureViewer;
        }

        public virtual void DetachFromAttachmentPictureViewer()
        {
            AttachmentPictureViewer = null;
        }

        public bool IsAttachmentServiceAvailable()
        {
            return m_attachmentToolsService.IsConfigured();
        }

        public void LoadAttachments(int? attachmentParentId)
        {
            // The id is stored before any check, so a null id or an unconfigured service still
            // clears the parent, and a later AddAttachment then returns null.
            AttachmentParentId = attachmentParentId;
            IList<IDataClassAttachment> attachments = null;
            // attachments stays null when there is no id, the service is not configured or the
            // call fails; FilterLoadedAttachments then receives null and the viewer gets an empty
            // list.
            if (attachmentParentId.HasValue && m_attachmentToolsService.IsConfigured())
            {
                var result = m_attachmentToolsService.GetAttachments(attachmentParentId.Value);
                if (result.Success)
                    attachments = result.ReturnValue;
                else
                    m_messageService.ShowError(result.Message);
            }

            // Without a viewer the loaded list is dropped, although any error has already been
            // shown.
            if (AttachmentPictureViewer != null)
                AttachmentPictureViewer.Data = FilterLoadedAttachments(attachments) ?? new List<IDataClassAttachment>();
        }

        /// <summary>
        /// Subclass hook that may receive null; returning null also gives the viewer an empty list.
        /// </summary>
        protected virtual IList<IDataClassAttachment> FilterLoadedAttachments(IList<IDataClassAttachment> attachments)
        {
            return attachments;
        }

        protected virtual ts_DataOwnerGroup GetDefaultOwnerForNewGroup()
        {
            return null;
        }

        public IDataClassAttachment AddAttachment(string fileName)
        {
            if (!AttachmentParentId.HasValue)
                return null;

            var owner = GetDefaultOwnerForNewGroup();
            // With the default AttachmentLinkRequiresOwner of false, a null owner is passed on to
            // the service.
            if (owner == null && AttachmentLinkRequiresOwner)
            {
                m_messageService.ShowError(Properties.AttachmentResources.AttachmentPictureViewerController_NoOwner);
                return null;
            }

            // The stream stays open through the service call and the reload. Only the bare file
            // name goes to the service, so C:\scans\a.jpg is passed as a.jpg.
            using (var data = File.OpenRead(fileName))
            {
                var result = m_attachmentToolsService.AddAttachment(AttachmentParentId.Value, data, Path.GetFileName(fileName), owner);
                if (!result.Success)
                {
                    m_messageService.ShowError(result.Message);
                    return null;
                }

                AttachmentPictureViewer?.OnAttachmentAdded(result.ReturnValue);
                // Reloads from the service so the viewer shows the list as the service returns it,
                // instead of the new item being inserted locally.
                LoadAttachments(AttachmentParentId);
                return result.ReturnValue;
            }
        }

        public bool SaveAttachment(IDataClassAttachment attachment)
        {
            // The editability check needs a viewer; with none attached, the update goes straight
            // to the service.
            if (AttachmentPictureViewer != null && !AttachmentPictureViewer.IsAttachmentEditable(attachment))
                return false;

            var result = m_attachmentToolsService.UpdateAttachment(attachment);
            if (!result.Success)
            {
                m_messageService.ShowError(result.Message);
                return false;
            }

            AttachmentPictureViewer?.OnAttachmentSaved(attachment);
            return true;
        }

        public bool DeleteAttachment(IDataClassAttachment attachment)
        {
            if (AttachmentPictureViewer != null && !AttachmentPictureViewer.IsAttachmentEditable(attachment))
                return false;

            var result = m_attachmentToolsService.DeleteAttachment(attachment);
            if (!result.Success)
            {
                m_messageService.ShowError(result.Message);
                return false;
            }

            AttachmentPictureViewer?.OnAttachmentDeleted(attachment);
            // Removes the item by reference instead of reloading, so no second service call is
            // made and the remaining items keep their objects.
            if (AttachmentPictureViewer != null)
                AttachmentPictureViewer.Data = AttachmentPictureViewer.Data.Where(a => a != attachment).ToList();
            return true;
        }
    }
}
