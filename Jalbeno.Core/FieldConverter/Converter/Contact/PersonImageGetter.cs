/*
 * Supplies a person's image for the bar code image source by fetching the person's attachments,
 * choosing a picture and loading it as an Image. A missing record or service, an unconfigured
 * service, a failed fetch or an absent picture each yield null.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.BarCode;
using Jalbeno.DataClasses.Base;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.FieldConverter.Converter.Contact
{
    /// <summary>
    /// The image of a person from its picture attachments: the one whose file name is the format, else the first.
    /// </summary>
    public class PersonImageGetter : IBarCodeImageSource<ts_DataPerson>
    {
        private readonly IPersonAttachmentToolsService m_personAttachmentToolsService;

        public PersonImageGetter(IPersonAttachmentToolsService personAttachmentToolsService)
        {
            m_personAttachmentToolsService = personAttachmentToolsService;
        }

        public Image GetImage(ts_DataPerson record, string format)
        {
            if (record == null || m_personAttachmentToolsService == null || !m_personAttachmentToolsService.IsConfigured())
                return null;

            var attachments = m_personAttachmentToolsService.GetAttachments(record.PersonId);
            if (!attachments.Success || attachments.ReturnValue == null)
                return null;

            var pictures = attachments.ReturnValue.Where(a => a.FileType == KnownFileType.Picture).ToList();
            // A case-insensitive match on the original file name wins, e.g. format "photo.jpg"
            // picks "PHOTO.JPG"; otherwise the first picture is used.
            var picture = pictures.FirstOrDefault(a => string.Equals(a.OriginalFileName, format, StringComparison.OrdinalIgnoreCase)) ?? pictures.FirstOrDefault();
            if (picture == null)
                return null;

            var data = m_personAttachmentToolsService.GetAttachmentData(picture);
            if (!data.Success || data.ReturnValue == null)
                return null;
            // The fetched stream is disposed here, so its bytes are first copied to a memory
            // stream, which stays open because GDI+ reads an image from its stream for the image's
            // whole lifetime.
            using (var stream = data.ReturnValue)
            {
                var memory = new MemoryStream();
                stream.CopyTo(memory);
                return Image.FromStream(memory);
            }
        }
    }
}
