/*
 * Picture viewer controller for order attachments that loads by OrderId and adds one editable sort
 * column to the grid. AttachToAttachmentPictureViewer runs the base attach first and then assigns
 * the extra column list to the viewer's AdditionalColumns.
 */
namespace Jalbeno.Core.Services.Attachments.Forms
{
    using System.Collections.Generic;
    using Core.Forms.Grid;
    using Jalbeno.Core.Attachments;
    using Jalbeno.Core.Forms;
    using DataClasses.Budget;

    public class OrderAttachmentPictureViewerController : AttachmentPictureViewerController,
        IOrderAttachmentPictureViewerController
    {
        public OrderAttachmentPictureViewerController(IOrderAttachmentToolsService attachmentToolsService, IMessageService messageService)
            : base(attachmentToolsService, messageService)
        { }

        public override void AttachToAttachmentPictureViewer(AttachmentPictureViewer attachmentPictureViewer)
        {
            base.AttachToAttachmentPictureViewer(attachmentPictureViewer);

            InitializeAdditionalColumns(attachmentPictureViewer);
        }

        /// <summary>
        /// Builds a new list holding only the sort column and assigns it to AdditionalColumns in
        /// one step.
        /// </summary>
        void InitializeAdditionalColumns(AttachmentPictureViewer attachmentPictureViewer)
        {
            var additionalColumns = new List<IGridColumn>
                                    {
                                        GetSortColumn()
                                    };

            attachmentPictureViewer.AdditionalColumns = additionalColumns;
        }

        static GridColumn GetSortColumn()
        {
            // Both accessors cast the row object to IOrderDataClassAttachment. The setter unboxes
            // to int, so the grid must deliver an int, which matches the column type typeof(int)
            // given below.
            object GetSortValue(object attachment) => ((IOrderDataClassAttachment) attachment).Sort;
            void SetSortValue(object attachment, object value) => ((IOrderDataClassAttachment) attachment).Sort = (int) value;
            return new GridColumn("#Sort#", Properties.Resources.OrderAttachmentPictureViewerController_SortColumn_Caption,
                typeof (int), GetSortValue, SetSortValue)
                   {
                       ColumnName = "Sort",
                       Width = 30
                   };
        }

        public void LoadAttachments(ts_DataOrder order)
        {
            // A null order passes a null id to the base load.
            LoadAttachments(order?.OrderId);
        }
    }
}
