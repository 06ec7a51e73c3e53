/*
 * Specializes the shared attachment picture viewer controller for stages, which are represented as
 * locations. It supplies a stage-specific tools service to the base and adds an editable integer
 * sort column after attaching. Attachments are keyed by LocationId.
 */
using System.Collections.Generic;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.Core.Services.Attachments.Forms.Properties;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Services.Attachments.Forms
{
    public class StageAttachmentPictureViewerController : AttachmentPictureViewerController, IStageAttachmentPictureViewerController
    {
        public StageAttachmentPictureViewerController(IStageAttachmentToolsService attachmentToolsService, IMessageService messageService) : base(attachmentToolsService, messageService)
        {
        }

        public override void AttachToAttachmentPictureViewer(AttachmentPictureViewer attachmentPictureViewer)
        {
            base.AttachToAttachmentPictureViewer(attachmentPictureViewer);
            // This must follow the base attach, and it replaces AdditionalColumns with a
            // single-entry list.
            InitializeAdditionalColumns(attachmentPictureViewer);
        }

        private void InitializeAdditionalColumns(AttachmentPictureViewer attachmentPictureViewer)
        {
            var additionalColumns = new List<IGridColumn> { GetSortColumn() };
            attachmentPictureViewer.AdditionalColumns = additionalColumns;
        }
        private static GridColumn GetSortColumn()
        {
            // A row that does not implement IStageDataClassAttachment makes the cast throw.
            object GetSortValue(object attachment)
            {
                return ((IStageDataClassAttachment) attachment).Sort;
            }

            // Unboxing with (int) requires the edited value to arrive as a boxed int, which
            // matches the declared column type.
            void SetSortValue(object attachment, object value)
            {
                ((IStageDataClassAttachment) attachment).Sort = (int) value;
            }

            return new GridColumn("#Sort#", Resources.StageAttachmentPictureViewerController_SortColumn_Caption, typeof(int),
                GetSortValue, SetSortValue) {ColumnName = "Sort", Width = 30};
        }

        public void LoadAttachments(ts_DataLocation stage)
        {
            // The stage's LocationId serves as the attachment key, and a null stage yields a null
            // id.
            base.LoadAttachments(stage?.LocationId);
        }
    }
}
