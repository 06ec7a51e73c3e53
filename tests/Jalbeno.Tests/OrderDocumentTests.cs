/*
 * Checks that the order document builder merges every order into a Word template, both with a
 * table region that repeats per order and without it. Template writes a small .docx with Open XML
 * SDK merge fields to a temp file and saves a template row that points to it. The test seeds a
 * person with a photo attachment and a cost center that names that person as the one in charge,
 * then builds the document. The result is saved back to .docx and read as text and XML with Open
 * XML SDK.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Documents;
using Jalbeno.Core.FieldConverter.Converter.Contact;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Order;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// The Word document of orders, from a template with the "OrderDocument" region (one row per order) or without it
    /// (one copy of the template per order).
    /// </summary>
    public class OrderDocumentTests
    {
        private static ts_DataTemplate Template(bool withRegion)
        {
            // A new GUID in the name keeps the two theory cases from writing the same file.
            var file = Path.Combine(Path.GetTempPath(), "order-template-" + Guid.NewGuid().ToString("N") + ".docx");
            using (var doc = WordprocessingDocument.Create(file, WordprocessingDocumentType.Document))
            {
                // Merge fields are written as simple fields. TableStart and TableEnd bound the
                // region, and the Image: field names the attachment file, photo.png, that the test
                // stores for the person.
                SimpleField Field(string name) => new SimpleField { Instruction = " MERGEFIELD " + name + " " };
                // With the region, one table row carries all fields from TableStart to TableEnd.
                // Without it, each field has its own paragraph, and only this layout has the
                // OrderDate field.
                var body = withRegion
                    ? new Body(new Paragraph(new Run(new Text("Orders"))), new Table(new TableRow(
                        new TableCell(new Paragraph(Field("TableStart:OrderDocument"), Field("OrderNumber"))),
                        new TableCell(new Paragraph(Field("Subject"))),
                        new TableCell(new Paragraph(Field("PersonInCharge"), Field("Image:photo.png"), Field("TableEnd:OrderDocument"))))))
                    : new Body(new Paragraph(Field("OrderNumber")), new Paragraph(Field("Subject")), new Paragraph(Field("OrderDate")), new Paragraph(Field("PersonInCharge"), Field("Image:photo.png")));
                doc.AddMainDocumentPart().Document = new Document(body);
            }
            var template = new ts_DataTemplate { Name = "Order", FileName = file };
            template.Save();
            return template;
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CreateDocument_HoldsEveryOrder(bool withRegion)
        {
            BehindLicence.Start();
            ts_evt.InitializeModules(new JalbenoProduct[0]);
            // Invariant culture fixes the date format that the region-less case checks as
            // month/day/year.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var person = new ts_DataPerson { FirstName = "Anna", LastName = "Berg" };
            person.Save();
            // The person in charge's picture is looked up in the attachments (the stand-in writes no pictures).
            var photo = new MemoryStream();
            // A 2x2 PNG, so the width check below can tell that this picture came back from the
            // attachments.
            new System.Drawing.Bitmap(2, 2).Save(photo, System.Drawing.Imaging.ImageFormat.Png);
            photo.Position = 0;
            var attachments = Dependency.Resolve<IPersonAttachmentToolsService>();
            attachments.AddAttachment(person.PersonId, photo, "photo.png", null);
            var costCenter = new ts_DataCostCenter { Number = "410", Name = "Stage", PersonInChargeId = person.PersonId };
            costCenter.Save();
            var orders = new[]
            {
                new ts_DataOrder { OrderNumber = "B-1", Subject = "Paper", OrderDate = new DateTime(2026, 3, 2), CostCenterId = costCenter.CostCenterId },
                new ts_DataOrder { OrderNumber = "B-2", Subject = "Ink", OrderDate = new DateTime(2026, 3, 5), CostCenterId = costCenter.CostCenterId }
            };

            // Builds from the saved template, the two unsaved orders and the attachment service
            // that holds the photo.
            var document = OrderDocumentBuilder.CreateDocument(false, Template(withRegion), orders, attachments, Dependency.Resolve<IDocumentOutputService>());

            var stream = new MemoryStream();
            // Saved as .docx into memory so Open XML SDK can read back what Aspose.Words produced.
            document.Save(stream, Aspose.Words.SaveFormat.Docx);
            stream.Position = 0;
            string text, xml;
            using (var doc = WordprocessingDocument.Open(stream, false))
            {
                text = doc.MainDocumentPart.Document.Body.InnerText;
                xml = doc.MainDocumentPart.Document.Body.OuterXml;
            }
            // The pattern demands the first order's number and subject, then the person's full
            // name, then the same for the second order, in that order.
            Assert.Matches("B-1Paper.*Anna Berg.*B-2Ink.*Anna Berg", text);
            // No MERGEFIELD left in the XML means every field was merged or removed.
            Assert.DoesNotContain("MERGEFIELD", xml);
            // Checks the picture lookup itself: the picture found for the person under photo.png
            // is 2 pixels wide.
            Assert.Equal(2, new PersonImageGetter(attachments).GetImage(person, "photo.png").Width);
            if (!withRegion)
            {
                // With invariant culture the first order's date is expected in month/day/year
                // form.
                Assert.Contains("03/02/2026", text);
            }
        }
    }
}
