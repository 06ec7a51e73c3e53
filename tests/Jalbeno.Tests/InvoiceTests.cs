/*
 * Integration tests that run the invoice service against the test database. Each test starts the
 * licensed container, saves a guest's overnight stay or a borrow slip, and has InvoiceService
 * build the invoice. It then reloads the invoice through the id the service wrote back and checks
 * positions, sums, the PDF output or the delivered mail. Template creates and registers the Word
 * merge template that the mail path needs. The mail test runs a local aiosmtpd server on a free
 * loopback port and reads the message from that server's mailbox folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Jalbeno.Core;
using Jalbeno.Core.Documents;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Mailing;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Invoice;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Invoice.Forms.Services;
using Unity;
using Xunit;

namespace Jalbeno.Tests
{
    public class InvoiceTests
    {
        /// <summary>
        /// Builds the service from the global Dependency registrations plus a TestMessageService
        /// with ThrowErrors set, so each test gets its own message service.
        /// </summary>
        private static InvoiceService Service(IUnityContainer container)
        {
            return new InvoiceService(Dependency.Resolve<IConverterContext>(), new TestMessageService { ThrowErrors = true },
                Dependency.Resolve<IDocumentOutputService>(), Dependency.Resolve<IMailerService>());
        }

        /// <summary>
        /// A stay of the 1st to the 5th at 80 a night plus 30 costs, with the 7 % reduced rate.
        /// </summary>
        private static ts_DataTravelStep Stay(string name)
        {
            // Saves the reduced tax rate of 7 %, valid from one year before to one year after
            // today; the invoice positions are expected to carry this rate.
            new ts_DataTaxes { SalesTaxType = ts_DataTaxes.TaxType.SalesTaxReduced, SalesTaxValue = 7, ValidFrom = DateTime.Today.AddYears(-1), ValidTo = DateTime.Today.AddYears(1) }.Save();
            var group = new ts_DataOwnerGroup { Name = "Travel", Modul = ts_Module.Dispo };
            group.Save();
            var person = new ts_DataPerson { FirstName = "Anna", LastName = name, Mail = name.ToLowerInvariant() + "@example.org" };
            person.Save();
            var apartment = new ts_DataLocation { Name = "Apartment " + name, ShortName = name, IsAccommodation = true };
            apartment.Save();
            var type = new ts_DataTravelStepType { Name = "Overnight", IsOvernightStay = true };
            type.Save();
            var travel = new ts_DataTravel { Person = person, OwnerGroup = group, Description = "Guest" };
            // The stay runs from 1 to 5 March, which is four nights at DailyCosts 80, plus the
            // one-off Costs of 30.
            travel.TravelSteps.Add(new ts_DataTravelStep { StepType = type, Apartment = apartment, StartDate = new DateTime(2026, 3, 1), EndDate = new DateTime(2026, 3, 5), DailyCosts = 80, Costs = 30 });
            travel.Save();
            // Returns the saved step so a test can pass it to the service and afterwards read the
            // invoice id written into it.
            return travel.TravelSteps[0];
        }

        private static string Template()
        {
            // A fresh Guid in the name keeps templates from separate calls apart in the shared
            // temp folder.
            var file = Path.Combine(Path.GetTempPath(), "invoice-template-" + Guid.NewGuid().ToString("N") + ".docx");
            using (var doc = WordprocessingDocument.Create(file, WordprocessingDocumentType.Document))
            {
                Paragraph Field(string name) => new Paragraph(new SimpleField { Instruction = " MERGEFIELD " + name + " " });
                // The TableStart and TableEnd fields mark this row as the region repeated once per
                // entry of InvoicePositions, filling Description and GrossAmount each time.
                var row = new TableRow(new TableCell(new Paragraph(new SimpleField { Instruction = " MERGEFIELD TableStart:InvoicePositions " }, new SimpleField { Instruction = " MERGEFIELD Description " })),
                                       new TableCell(new Paragraph(new SimpleField { Instruction = " MERGEFIELD GrossAmount " }, new SimpleField { Instruction = " MERGEFIELD TableEnd:InvoicePositions " })));
                // The body holds the Recipient field, the position table and the GrossSum field,
                // in that order; leaving the using block disposes the package, which writes it to
                // the file before the template row points at it.
                doc.AddMainDocumentPart().Document = new Document(new Body(Field("Recipient"), new Table(row), Field("GrossSum")));
            }
            // Registers the file as the template for the tsRecepitForTravelCost report; the mail
            // test needs this before the service can attach a PDF.
            new ts_DataTemplate { Name = "Invoice", Report = tsReportType.tsRecepitForTravelCost, FileName = file }.Save();
            return file;
        }

        [Fact]
        public void CreateInvoiceFromAccomodation_BillsTheNightsAndTheCosts()
        {
            var container = BehindLicence.Start();
            var stay = Stay("Nights");

            Service(container).CreateInvoiceFromAccomodation(stay, true);

            // CreateInvoiceFromAccomodation stores the new invoice's id on the stay, so the
            // invoice is reloaded from the database through that id.
            var invoice = new ts_DataInvoice_C(ts_evt.aktConnection, stay.InvoiceId.Value).Single();
            var positions = invoice.InvoicePositions.OrderBy(p => p.Position).ToList();
            Assert.Equal("Anna Nights", invoice.Recipient.Fullname);
            // Sorted by Position, the nights come first (4 at 80), then the costs (1 at 30).
            Assert.Equal(new[] { 4m, 1m }, positions.Select(p => p.Quantity));
            Assert.Equal(new[] { 80m, 30m }, positions.Select(p => p.NetPrice));
            Assert.All(positions, p => Assert.Equal(7m, p.Tax));
            // Net 4 × 80 + 30 = 350; tax 7 % of 350 = 24.5; gross 350 + 24.5 = 374.5.
            Assert.Equal(350m, invoice.NetSum);
            Assert.Equal(24.5m, invoice.TaxSum);
            Assert.Equal(374.5m, invoice.GrossSum);
        }

        [Fact]
        public void CreateInvoiceFromAccomodation_BillsTheCostsOfAStayWithoutEnd()
        {
            var container = BehindLicence.Start();
            var stay = Stay("Open");
            // Clearing EndDate and saving leaves no night range to count, so only the 30 of costs
            // is billed.
            stay.EndDate = null;
            stay.Save();

            Service(container).CreateInvoiceFromAccomodation(stay, true);

            var invoice = new ts_DataInvoice_C(ts_evt.aktConnection, stay.InvoiceId.Value).Single();
            Assert.Equal(30m, invoice.NetSum);
        }

        [Fact]
        public void CreateInvoiceFromDeliverySlip_BillsEachPositionAndTheLumpSumOnce()
        {
            var container = BehindLicence.Start();
            // Called for the 7 % tax record and the other rows it saves; the stay it returns is
            // not used.
            Stay("Slip");
            var person = new ts_DataPerson { FirstName = "Bert", LastName = "Borrower" };
            person.Save();
            var slip = new ts_DataResourceObjectBorrowSet { Person = person, StartDate = new DateTime(2026, 4, 1), LumpSum = 30, Note = "Costumes" };
            slip.Save();
            new ts_DataResourceObjectBorrow { BorrowSetId = slip.BorrowSetId, ResourceObjectName = "Coat", StartDate = slip.StartDate, EndDate = new DateTime(2026, 4, 9), Quantity = 2, RentalFee = 10, CleaningCost = 5 }.Save();
            new ts_DataResourceObjectBorrow { BorrowSetId = slip.BorrowSetId, ResourceObjectName = "Hat", StartDate = slip.StartDate, Quantity = 1, RentalFee = 20 }.Save();
            var service = Service(container);

            // Creating twice for the same slip checks that the second run adds no positions, so
            // the lump sum is listed once.
            service.CreateInvoiceFromDeliverySlip(slip);
            service.CreateInvoiceFromDeliverySlip(slip);

            var invoice = new ts_DataInvoice_C(ts_evt.aktConnection, slip.InvoiceId.Value).Single();
            // A borrow with an end date gets it appended in the current culture's short date
            // format; the lump sum follows the two borrows.
            Assert.Equal(new[] { "Coat (till " + new DateTime(2026, 4, 9).ToShortDateString() + ")", "Hat", "Lump sum" }, invoice.InvoicePositions.OrderBy(p => p.Position).Select(p => p.Description));
            Assert.Equal(80m, invoice.NetSum);
            // 85.6 is the 80 net plus 7 % (5.6).
            Assert.Equal(85.6m, invoice.GrossSum);
        }

        [Fact]
        public void DeleteInvoicePosition_RemovesItFromInvoiceAndDatabase()
        {
            var container = BehindLicence.Start();
            var stay = Stay("Delete");
            var service = Service(container);
            service.CreateInvoiceFromAccomodation(stay, true);
            var invoice = new ts_DataInvoice_C(ts_evt.aktConnection, stay.InvoiceId.Value).Single();

            // Removing the last position, the costs line, must report success.
            Assert.True(service.DeleteInvoicePosition(invoice.InvoicePositions.Last()));

            // The first check reads the loaded invoice object and the second a fresh copy from the
            // database, so the position must be gone from both the in-memory list and the stored
            // rows.
            Assert.Single(invoice.InvoicePositions);
            Assert.Single(new ts_DataInvoice_C(ts_evt.aktConnection, invoice.InvoiceId).Single().InvoicePositions);
        }

        [Fact]
        public void InvoiceDocument_IsSavedAsPdfInTheConfiguredFolderUnderTheConfiguredName()
        {
            var container = BehindLicence.Start();
            var stay = Stay("Pdf");
            var service = Service(container);
            service.CreateInvoiceFromAccomodation(stay, true);
            var invoice = new ts_DataInvoice_C(ts_evt.aktConnection, stay.InvoiceId.Value).Single();
            var folder = Path.Combine(Path.GetTempPath(), "invoices-" + Guid.NewGuid().ToString("N"));
            // The folder and the file name format are global settings keyed per module, here
            // Dispo.
            ts_DataSetting_C.SetGlobalSetting("Invoice", "InvoiceDirectory." + ts_Module.Dispo, folder);
            ts_DataSetting_C.SetGlobalSetting("Invoice", "InvoiceFilenameFormat." + ts_Module.Dispo, "Invoice {InvoiceNumber} {Recipient}");

            // Both methods are private, so reflection fetches the template through
            // GetInvoiceTemplate and passes it with the invoice to CreateInvoiceDocument.
            typeof(InvoiceService).GetMethod("CreateInvoiceDocument", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(service, new object[] { service.GetType().GetMethod("GetInvoiceTemplate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null), invoice });

            // The expected name has the placeholders replaced by invoice number and recipient,
            // spaces turned into underscores and .pdf appended.
            var file = Path.Combine(folder, "Invoice_" + invoice.Invoicenumber + "_Anna_Pdf.pdf");
            var text = File.ReadAllText(file);
            Assert.StartsWith("%PDF-", text);
            Assert.Contains("Anna Pdf", text);
            // N2 formats with the current culture, so 374.5 is looked for as the document would
            // print the gross sum.
            Assert.Contains(374.5m.ToString("N2"), text);
        }

        [Fact]
        public void SendMail_DeliversTheInvoiceToTheLocalMailServer()
        {
            var container = BehindLicence.Start();
            var stay = Stay("Mail");
            var service = Service(container);
            service.CreateInvoiceFromAccomodation(stay, true);
            var invoice = new ts_DataInvoice_C(ts_evt.aktConnection, stay.InvoiceId.Value).Single();
            // Binding to port 0 lets the operating system pick a free loopback port; stopping the
            // listener frees the port for the mail server.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var mailFolder = Path.Combine(Path.GetTempPath(), "mails-" + Guid.NewGuid().ToString("N"));
            // With the Mailbox handler, aiosmtpd stores each received message as a file in the
            // maildir given by mailFolder.
            using (var server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m aiosmtpd -n -c aiosmtpd.handlers.Mailbox " + mailFolder + " -l 127.0.0.1:" + port) { UseShellExecute = false }))
            {
                try
                {
                    // Gives the server process time to start listening before the service
                    // connects.
                    System.Threading.Thread.Sleep(1500);
                    // Points the mailer at the local server through the global SMTP settings.
                    Dependency.Resolve<ISettingsService>().SetGlobalSetting(new SmtpSettings { Server = "127.0.0.1", Port = port });
                    // Without a template there is no PDF, so nothing is sent.
                    Assert.False(service.SendMail(invoice).Success);
                    // Registering the template lets the service render the PDF it attaches.
                    Template();

                    var result = service.SendMail(invoice);

                    Assert.True(result.Success, result.Message + " " + result.Exception);
                    // Mailbox puts new messages into the new subfolder; Single asserts that
                    // exactly one was delivered.
                    var mail = File.ReadAllText(Directory.GetFiles(Path.Combine(mailFolder, "new")).Single());
                    Assert.Contains("mail@example.org", mail);
                    Assert.Contains(".pdf", mail);
                }
                finally
                {
                    // Killing the server in finally stops it even when an assertion fails.
                    server.Kill();
                }
            }
        }
    }
}
