/*
 * Specializes the shared attachment picture viewer controller for productions. It passes a
 * production-specific tools service to the base and, once attached to a viewer, adds one editable
 * integer sort column to the viewer's grid. Attachments are loaded by the production's id.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.Core.Services.Attachments.Forms.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Services.Attachments.Forms
{
    public class ProductionAttachmentPictureViewerController : AttachmentPictureViewerController, IProductionAttachmentPictureViewerController
    {
        public ProductionAttachmentPictureViewerController(IProductionAttachmentToolsService attachmentToolsService, IMessageService messageService) : base(attachmentToolsService, messageService)
        {
        }

        public override void AttachToAttachmentPictureViewer(AttachmentPictureViewer attachmentPictureViewer)
        {
            base.AttachToAttachmentPictureViewer(attachmentPictureViewer);
            // This runs after the base attach, and it assigns a fresh one-column list rather than
            // adding to an existing one.
            InitializeAdditionalColumns(attachmentPictureViewer);
        }

        private void InitializeAdditionalColumns(AttachmentPictureViewer attachmentPictureViewer)
        {
            var additionalColumns = new List<IGridColumn> { GetSortColumn() };
            attachmentPictureViewer.AdditionalColumns = additionalColumns;
        }

        private static GridColumn GetSortColumn()
        {
            // The accessors cast each row object to IProductionDataClassAttachment, so a row of
            // any other type throws InvalidCastException.
            object GetSortValue(object attachment)
            {
                return ((IProductionDataClassAttachment) attachment).Sort;
            }

            // This is an unboxing cast, so the incoming cell value must be a boxed int, as the
            // column's typeof(int) declares.
            void SetSortValue(object attachment, object value)
            {
                ((IProductionDataClassAttachment) attachment).Sort = (int) value;
            }

            return new GridColumn("#Sort#", Resources.ProductionAttachmentPictureViewerController_SortColumn_Caption, typeof(int),
                GetSortValue, SetSortValue) {ColumnName = "Sort", Width = 30};
        }

        public void LoadAttachments(ts_DataProduction production)
        {
            // A null production forwards a null id instead of throwing here.
            base.LoadAttachments(production?.ProductionId);
        }
    }
}
