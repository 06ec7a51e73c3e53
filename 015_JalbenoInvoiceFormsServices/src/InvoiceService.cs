/*
 * Creates invoices and their positions from delivery slips (borrow sets) and from accommodation
 * travel steps, looks up the sales tax rates valid on a date, deletes after a yes/no confirmation,
 * and renders invoices to PDF for saving or e-mail. The Create* methods build and save an invoice,
 * store its InvoiceId on the source record, add positions, and then open the detail view through a
 * command. GetInvoiceFileName sets two path flags that CreateInvoiceDocument reads right after
 * calling it. The person list is loaded once and then kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Words;
using Aspose.Words.Saving;
using Jalbeno.Core;
using Jalbeno.Core.Commands;
using Jalbeno.Core.ComponentModel;
using Jalbeno.Core.Documents;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Invoice;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Travel;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Mail;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Invoice.Forms.Services
{
	using Properties = Jalbeno.Core.Forms.Properties;

	public class InvoiceService: IInvoiceService
	{
		private readonly IMessageService m_messageService;
		private readonly IDocumentOutputService m_documentOutputService;
		private readonly IMailerService m_mailerService;
		private readonly IConverterContext m_converterContext;
		
		/// <summary>
		/// The command service is resolved on the first ExecuteDetailView call, not at
		/// construction.
		/// </summary>
		private readonly Lazy<ICommandService> m_commandService = new Lazy<ICommandService>(() => Dependency.Resolve<ICommandService>());

		/// <summary>
		/// Filled by the first AllPersons call; later calls return this same list.
		/// </summary>
		private IList<ts_DataPerson> m_allPersons;

		/// <summary>
		/// Set only by GetInvoiceFileName: true when the module's InvoiceDirectory setting is
		/// non-empty.
		/// </summary>
		private bool m_isPathConfigured;

		/// <summary>
		/// Set only by GetInvoiceFileName: true when the module's InvoiceFilenameFormat setting is
		/// non-empty.
		/// </summary>
		private bool m_isFilenameConfigured;

		public InvoiceService(IConverterContext converterContext, IMessageService messageService, IDocumentOutputService documentOutputService, IMailerService mailerService)
		{
			this.m_messageService = messageService;
			this.m_documentOutputService = documentOutputService;
			this.m_mailerService = mailerService;
			this.m_converterContext = converterContext;
		}

		public bool ShowInvoicePositionDetailView(ts_DataInvoicePosition invoicePosition)
		{
			return false;
		}

		public bool CanEditInvoicePosition()
		{
			return true;
		}

		[CanBeNull]
		private static string GetDescription([NotNull] ts_DataResourceObjectBorrow bsp)
		{
			// Falls back to the borrow note when no resource object is attached; with an end date,
			// the "till" text and the short end date are appended through AddWithBrackets.
			var desc = bsp.ResourceObject != null ? bsp.ResourceObject.ToString() : bsp.Note;
			if (bsp.EndDate.HasValue)
			{
				desc = desc.AddWithBrackets(Properties.Resources.InvoiceService_GetDescription_Till + bsp.EndDate.Value.ToShortDateString());
			}

			return desc;
		}

		public void AddNewInvoicePositionFromBorrowSet(ts_DataInvoice invoice, [NotNull] ts_DataResourceObjectBorrowSet borrowSet)
		{
			// Mehrwertsteuersatz
			var tax = ts_evt.DataCache.GetMasterDataList<ts_DataTaxes_C, ts_DataTaxes>().FirstOrDefault(n => n.ValidPeriod.ContainsDate(DateTime.Today) && n.SalesTaxType == ts_DataTaxes.TaxType.SalesTaxReduced);

			// Costunit
			ts_DataCostUnit costUnit = null;
			// The cost unit is the first production cost unit whose bookable period contains the
			// set's start date, and it is shared by every position created below; it stays null
			// without a production or a match.
			if (borrowSet.Production != null)
			{
				costUnit = borrowSet.Production.CostUnits.FirstOrDefault(n => n.CostUnit.BookablePeriod.ContainsDate(borrowSet.StartDate))?.CostUnit;
			}

			// Borrow in Rechnungspositionen umwandeln
			foreach (var bsp in borrowSet.BorrowSetPositions)
			{
				// Borrow positions always take the reduced sales tax rate valid today; if no such
				// rate exists, Tax is left unset.
				var ip = ts_evt.DataCache.GetDataNew<ts_DataInvoicePosition_C, ts_DataInvoicePosition>();
				if (ip != null)
				{
					// Each position is saved, added to the invoice and the invoice saved again
					// before the next position is numbered.
					ip.Position = invoice.GetLastInvoicePositionNumber;
					ip.Invoice = invoice;
					if (tax != null)
					{
						ip.Tax = (decimal) tax.SalesTaxValue;
					}

					ip.Quantity = bsp.Quantity;
					// Fee and cleaning are summed per unit: rental fee 20 and cleaning 5 with
					// quantity 3 give NetPrice 25 and Quantity 3.
					ip.NetPrice = bsp.RentalFee + bsp.CleaningCost;
					ip.Description = GetDescription(bsp);
					ip.CostUnit = costUnit;
					ip.Performancedate = bsp.StartDate;

					ip.Save();
					invoice.InvoicePositions.Add(ip);
					invoice.Save();
				}
			}

			// Pauschalbetrag
			if (borrowSet.LumpSum.HasValue)
			{
				var ip = ts_evt.DataCache.GetDataNew<ts_DataInvoicePosition_C, ts_DataInvoicePosition>();
				if (ip != null)
				{
					ip.Position = invoice.GetLastInvoicePositionNumber;
					ip.Invoice = invoice;
					if (tax != null)
					{
						ip.Tax = (decimal) tax.SalesTaxValue;
					}

					// The lump sum becomes one extra position with quantity 1, dated to the set's
					// start date.
					ip.Quantity = decimal.One;
					ip.NetPrice = borrowSet.LumpSum.Value;
					ip.Description = Properties.Resources.InvoiceService_BorrowSetPosition_LumpSum;
					ip.CostUnit = costUnit;
					ip.Performancedate = borrowSet.StartDate;

					ip.Save();
					invoice.InvoicePositions.Add(ip);
					invoice.Save();
				}
			}
		}

		[NotNull]
		public ts_DataInvoicePosition AddNewInvoicePosition([NotNull] ts_DataInvoice invoice, bool reducedTax)
		{
			// The new position is added to the invoice's collection but not saved here; callers
			// save it after filling in the remaining fields.
			var ip = ts_evt.DataCache.GetDataNew<ts_DataInvoicePosition_C, ts_DataInvoicePosition>();

			if (invoice.InvoicePositions.Count > 0)
			{
				// The cost unit is copied from the current last position, so consecutive positions
				// share it unless changed.
				ip.CostUnit = invoice.InvoicePositions.Last().CostUnit;
			}

			ip.Position = invoice.GetLastInvoicePositionNumber;
			ip.Invoice = invoice;

			ts_DataTaxes tax;
			// Chooses between the reduced and the normal sales tax type, taking the first entry
			// valid today; with no match Tax stays unset.
			if (reducedTax)
			{
				tax = ts_evt.DataCache.GetMasterDataList<ts_DataTaxes_C, ts_DataTaxes>().FirstOrDefault(n => n.ValidPeriod.ContainsDate(DateTime.Today) && n.SalesTaxType == ts_DataTaxes.TaxType.SalesTaxReduced);
			}
			else
			{
				tax = ts_evt.DataCache.GetMasterDataList<ts_DataTaxes_C, ts_DataTaxes>().FirstOrDefault(n => n.ValidPeriod.ContainsDate(DateTime.Today) && n.SalesTaxType == ts_DataTaxes.TaxType.SalesTax);
			}

			if (tax != null)
			{
				ip.Tax = (decimal) tax.SalesTaxValue;
			}

			invoice.InvoicePositions.Add(ip);

			return ip;
		}

		[NotNull]
		public IList<ts_DataTaxes> Taxes([CanBeNull] ts_DataInvoicePosition ip)
		{
			// Rates are looked up for the position's performance date, or for today when there is
			// no position or no date.
			if (ip != null)
			{
				if (ip.Performancedate.HasValue)
				{
					return Taxes(ip.Performancedate.Value);
				}
			}

			return Taxes(DateTime.Today);
		}

		[NotNull]
		public IList<ts_DataTaxes> Taxes()
		{
			return Taxes(DateTime.Today);
		}

		[NotNull]
		public IList<ts_DataTaxes> Taxes(DateTime data)
		{
			// Returns every sales-tax entry whose valid period contains the date; the list is
			// empty if none does.
			return ts_evt.DataCache.GetMasterDataList<ts_DataTaxes_C, ts_DataTaxes>().Where(n => n.IsSalesTax && n.ValidPeriod.ContainsDate(data)).ToList();
		}

		[NotNull]
		public IList<ts_DataInvoice> GetAllOpenInvoices()
		{
			// Only invoices with status Created are loaded.
			var filter = new InvoiceFilter
			{
				IsCreated = ts_DataInvoice.InvoiceStatus.Created
			};

			return new ts_DataInvoice_C(ts_evt.aktConnection, filter);
		}

		[NotNull]
		public IList<ts_DataPerson> AllPersons()
		{
			if (m_allPersons == null)
			{
				var filter = new PersonFilter
				{
					EmployeeOrExtern = EmployeeOrExtern.Undefined
				};
				m_allPersons = new ts_DataPerson_C(ts_evt.aktConnection, filter, null);
			}

			return m_allPersons;
		}

		[NotNull]
		public ts_DataInvoice GetNewInvoice()
		{
			// The invoice is not saved here; its number comes from GetLastInvoiceNumber.
			var invoice = ts_evt.DataCache.GetDataNew<ts_DataInvoice_C, ts_DataInvoice>();
			invoice.Invoicenumber = invoice.GetLastInvoiceNumber;
			invoice.InvoiceDate = DateTime.Today;
			return invoice;
		}

		[NotNull]
		public ts_DataInvoice GetNewInvoice([NotNull] ts_DataOwnerGroup ownerGroup)
		{
			var invoice = ts_evt.DataCache.GetDataNew<ts_DataInvoice_C, ts_DataInvoice>();
			invoice.Invoicenumber = invoice.GetLastInvoiceNumber;
			// This overload stamps DateTime.Now, including the time of day;
			// CreateInvoiceFromDeliverySlip overwrites it with Today.
			invoice.InvoiceDate = DateTime.Now;
			invoice.OwnerGroup = ownerGroup;
			return invoice;
		}

		public bool DeleteInvoicePosition(ts_DataInvoicePosition invoicePosition)
		{
			// The result tells whether the user confirmed: it is true after "Yes" even when Delete
			// fails, and the position leaves the collection only when Delete succeeds.
			if (m_messageService.AskYesNoQuestion(string.Format(Properties.Resources.InvoiceService_DeleteInvoicePosition_ConfirmationQuestion, invoicePosition),
				Properties.Resources.InvoiceService_DeleteInvoicePosition_ConfirmationWord) == MessageServiceResult.Yes)
			{
				var inv = invoicePosition.Invoice;
				if (invoicePosition.Delete())
				{
					inv.InvoicePositions.Remove(invoicePosition);
				}

				return true;
			}

			return false;
		}

		public bool DeleteInvoice(ts_DataInvoice invoice)
		{
			if (m_messageService.AskYesNoQuestion(string.Format(Properties.Resources.InvoiceService_DeleteInvoice_ConfirmationQuestion, invoice),
				Properties.Resources.InvoiceService_DeleteInvoice_ConfirmationWord) == MessageServiceResult.Yes)
			{
				// Positions are deleted one by one before the invoice; their individual results
				// are not checked, and RejectChanges runs before the final Delete.
				foreach (var position in invoice.InvoicePositions)
				{
					position.Delete();
				}

				invoice.RejectChanges();

				return invoice.Delete(); 
			}

			return false;
		}

		public bool SaveInvoice(ts_DataInvoice invoice, out string message, bool skipChangeRules = false)
		{
			return invoice.Save(out message);
		}

		public bool SaveInvoicePosition([CanBeNull] ts_DataInvoicePosition invoicePosition, [NotNull] out string message)
		{
			// The message is always empty; a null position returns false without saving.
			message = string.Empty;
			if (invoicePosition == null)
			{
				return false;
			}

			return invoicePosition.Save();
		}

		public void AddAccomodationToExistingInvoice([NotNull] ts_DataInvoice invoice, [NotNull] ts_DataTravelStep accomodation, bool reducedTax)
		{
			// The positions are created first, then the accommodation is linked to the invoice and
			// saved, and the detail view is opened.
			var ip = AddNewInvoicePosition(invoice, reducedTax);
			InitNewInvoicePosition(invoice, ip, accomodation, reducedTax);

			accomodation.InvoiceId = invoice.InvoiceId;
			accomodation.Save();

			var im = new InvoiceModel(invoice, this);
			ExecuteDetailView(im);
		}

		public void CreateInvoiceFromDeliverySlip([NotNull] ts_DataResourceObjectBorrowSet borrowSet)
		{
			ts_DataInvoice invoice;
			// A new invoice is saved before the borrow set is linked, so InvoiceId is set when it
			// is copied; an already linked invoice is only loaded and opened, without adding
			// positions.
			if (!borrowSet.InvoiceId.HasValue)
			{
				invoice = GetNewInvoice(borrowSet.OwnerGroup);
				invoice.InvoiceDate = DateTime.Today;
				invoice.Recipient = borrowSet.Person;
				invoice.Note = borrowSet.Note;
				invoice.Save();

				borrowSet.InvoiceId = invoice.InvoiceId;
				borrowSet.Save();

				AddNewInvoicePositionFromBorrowSet(invoice, borrowSet);
			}
			else
			{
				invoice = ts_evt.DataCache.GetDataByPrimaryKey<ts_DataInvoice_C, ts_DataInvoice>(borrowSet.InvoiceId.Value);
			}

			var im = new InvoiceModel(invoice, this);
			ExecuteDetailView(im);
		}

		public void CreateInvoiceFromAccomodation([NotNull] ts_DataTravelStep accomodation, bool reducedTax)
		{
			ts_DataInvoice invoice;

			var addTravelStep = false;
			if (accomodation.InvoiceId.HasValue)
			{
				// An InvoiceId that matches no stored invoice (count 0) is treated like a missing
				// link, and a new invoice is created.
				addTravelStep = new ts_DataInvoice_C(ts_evt.aktConnection, accomodation.InvoiceId.Value).Count == 0;
			}			
			
			if (!accomodation.InvoiceId.HasValue || addTravelStep)
			{
				invoice = GetNewInvoice(accomodation.Travel.OwnerGroup);
				invoice.TravelStep.Add(accomodation);
				invoice.InvoiceDate = DateTime.Today;
				// A differing invoice recipient on the accommodation takes precedence over the
				// travelling person.
				invoice.Recipient = accomodation.DifferentInvoiceRecipient != null ? accomodation.DifferentInvoiceRecipient : accomodation.Travel.Person;
				invoice.Note = accomodation?.Apartment?.Name;
				invoice.Save();

				accomodation.InvoiceId = invoice.InvoiceId;
				accomodation.Save();

				var ip = AddNewInvoicePosition(invoice, reducedTax);
				// The travel's cost unit is put on the position before InitNewInvoicePosition, so
				// it wins over any contract-derived cost unit.
				if (accomodation.Travel.CostUnit != null)
				{
					ip.CostUnit = accomodation.Travel.CostUnit;
				}
				InitNewInvoicePosition(invoice, ip, accomodation, reducedTax);
			}
			else
			{
				invoice = ts_evt.DataCache.GetDataByPrimaryKey<ts_DataInvoice_C, ts_DataInvoice>(accomodation.InvoiceId.Value);
			}

			var im = new InvoiceModel(invoice, this);
			ExecuteDetailView(im);
		}

		private void InitNewInvoicePosition(ts_DataInvoice invoice, ts_DataInvoicePosition ip, [NotNull] ts_DataTravelStep accomodation, bool reducedTax)
		{
			// Nights are the days in the period minus one: if Period.Days yields four days,
			// Quantity is 3 at DailyCosts each. Without an end date the performance date is now.
			ip.Performancedate = accomodation.EndDate ?? DateTime.Now;
			ip.Quantity = accomodation.Period.Days.Count() - 1;
			ip.NetPrice = accomodation.DailyCosts;

			ts_DataCostUnit costUnit = null;
			// The contract's own cost unit comes first; otherwise the first engagement with an
			// effective cost unit for the stay's period is used.
			if (accomodation.Travel.Contract != null)
			{
				if (accomodation.Travel.Contract.CostUnit != null)
				{
					costUnit = accomodation.Travel.Contract.CostUnit;
				}
				else
				{
					costUnit = accomodation.Travel.Contract.ContractEngagements.FirstOrDefault(n => n.GetEffectivCostUnit(accomodation.Period.DateTimePeriod()) != null)?.GetEffectivCostUnit(accomodation.Period.DateTimePeriod());
				}
			}

			// A cost unit already on the position is kept and is also carried into the local
			// variable.
			if (ip.CostUnit == null)
			{
				ip.CostUnit = costUnit;
			}
			else
			{
				costUnit = ip.CostUnit;
			}

			ip.Description = string.Format(Properties.Resources.InvoiceService_InvoicePosition_DescriptionOvernights, accomodation.Apartment.Name, accomodation.Travel.Person.Fullname, accomodation.StartDate.ToShortDateString(), accomodation.EndDate?.ToShortDateString());
			ip.Save();

			// Extra costs become a second position with quantity 1 only when Costs is above zero;
			// AddNewInvoicePosition copies the cost unit from the nights position, which is now
			// last.
			if (accomodation.Costs > decimal.Zero)
			{
				ip = AddNewInvoicePosition(invoice, reducedTax);
				ip.Performancedate = accomodation.EndDate ?? DateTime.Now;
				ip.Quantity = decimal.One;
				ip.NetPrice = accomodation.Costs;
				ip.Description = string.Format(Properties.Resources.InvoiceService_InvoicePosition_Description, accomodation.Apartment.Name, accomodation.StartDate.ToShortDateString(), accomodation.EndDate?.ToShortDateString());
				ip.Save();
			}
		}

		public void ExecuteDetailView(IInvoiceModel im)
		{
			// The model is passed under the key "invoice", matched case-insensitively; the command
			// runs only if CanExecuteCommand allows it.
			var parameterDictionary = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
			{
				{"invoice", im}
			};

			var invoiceCommandService = m_commandService.Value;
			if (invoiceCommandService.CanExecuteCommand("jalbeno.invoice.showinvoicedetailview", parameterDictionary))
			{
				invoiceCommandService.ExecuteCommand("jalbeno.invoice.showinvoicedetailview", parameterDictionary);
			}
		}

		[CanBeNull]
		private ts_DataTemplate GetInvoiceTemplate()
		{
			// Template-Daten holen
			var template = m_documentOutputService.GetTemplateResult(tsReportType.tsRecepitForTravelCost, ts_Module.None).ReturnValue;

			// The template is requested for the tsRecepitForTravelCost report type, and
			// ReturnValue may be null.
			return template;
		}

		private void CreateInvoiceDocument(ts_DataTemplate template, [CanBeNull] ts_DataInvoice invoice)
		{
			// Nothing is saved when no document is built or the invoice is null.
			var invoiceDoc = CreateDocument(template, invoice);
			if (invoiceDoc == null || invoice == null)
			{
				return;
			}

			// The file name must be built first because it sets both configuration flags; only
			// with both configured is the file written straight to the computed path.
			var fileName = GetInvoiceFileName(invoice);
			if (m_isPathConfigured && m_isFilenameConfigured)
			{
				m_documentOutputService.SaveDocumentWithPath(fileName, filename => { WordTools.Save(invoiceDoc, filename); });
			}
			else
			{
				m_documentOutputService.SaveDocument(ts_FileTools.FileFormat.PDF, fileName, filename => { WordTools.Save(invoiceDoc, filename); }, false, null, true);
			}
		}

		[NotNull]
		private string GetInvoiceFileName([NotNull] ts_DataInvoice invoice)
		{
			// Both flags are reset to true on each call and cleared below for each missing
			// setting.
			m_isPathConfigured = m_isFilenameConfigured = true;

			var settingsService = Dependency.Resolve<ISettingsService>();

			// Settings are read from the "Invoice" section, keyed by the owner group's module
			// name.
			var path = settingsService.GetGlobalSetting<string>(new SettingsInfo("Invoice", "InvoiceDirectory", invoice.OwnerGroup.Modul.ToString()));
			if (string.IsNullOrEmpty(path))
			{
				path = string.Empty;
				m_isPathConfigured = false;
			}

			var filenameFormat = settingsService.GetGlobalSetting<string>(new SettingsInfo("Invoice", "InvoiceFilenameFormat", invoice.OwnerGroup.Modul.ToString()));
			string filename;
			if (string.IsNullOrEmpty(filenameFormat))
			{
				m_isFilenameConfigured = false;

				// Without a format the name is the invoice date as yyyy-MM-dd, the invoice number
				// and the recipient's full name, joined with "-" through Add.
				filename = invoice.InvoiceDate.ToString("yyyy-MM-dd").Add(invoice.Invoicenumber.ToString(), "-").Add(invoice.Recipient.Fullname, "-");
			}
			else
			{
				var converter = new InvoiceConverter(invoice);
				// MoveNext is called before EvaluateString so the converter is positioned on the
				// invoice when the format fields are resolved.
				converter.MoveNext();
				filename = converter.EvaluateString(filenameFormat);
			}

			// Spaces become underscores, ".pdf" is appended, and GetSafeFileName adjusts the name;
			// with an empty path, Path.Combine returns the bare file name.
			filename = filename.Replace(" ", "_");
			filename = ts_FileTools.GetSafeFileName(filename + ".pdf");

			return Path.Combine(path, filename);
		}

		[CanBeNull]
		private Document CreateDocument(ts_DataTemplate template, ts_DataInvoice invoice)
		{
			return InvoiceDocumentBuilder.CreateDocument(template, invoice, m_documentOutputService, m_converterContext);
		}

		[CanBeNull]
		private AttachmentInfo CreateMailAttachment([NotNull] ts_DataInvoice invoice)
		{
			try
			{
				var att = new AttachmentInfo();

				// The PDF is rendered into memory and handed to the mailer as a stream, not
				// written to disk.
				Stream fs = new MemoryStream();

				var template = GetInvoiceTemplate();

				var invoiceDoc = CreateDocument(template, invoice);

				// Null is returned when no document could be built or any step throws, and
				// SendMail then fails without sending.
				if (invoiceDoc == null)
				{
					return null;
				}

				invoiceDoc.Save(fs, SaveFormat.Pdf);
				// Rewinds the stream after saving so the attachment is read from its first byte.
				fs.Seek(0, SeekOrigin.Begin);
				att.Stream = fs;
				att.ContentId = "1";
				// The display name is the result of GetInvoiceFileName, so it includes the
				// configured directory when one is set.
				att.DisplayName = GetInvoiceFileName(invoice);

				return att;
			}
			catch
			{
				return null;
			}
		}

		public OperationResult SendMail([NotNull] ts_DataInvoice invoice)
		{
			// The subject combines the invoice date and note; the body is left empty.
			var subject = string.Format(Properties.Resources.InvoiceMail_Subject, invoice.InvoiceDate.ToShortDateString(), invoice.Note);
			var body = string.Empty;
			var att = CreateMailAttachment(invoice);
			if (att == null)
			{
				return OperationResult.Failed(Properties.Resources.InvoiceService_SendMailFailed);
			}

			try
			{
				// Any exception from the mailer is turned into a failed result holding that
				// exception instead of propagating.
				m_mailerService.SendMailTo(invoice.Recipient.Mail,
					subject: subject,
					body: body,
					attachment: att);
			}
			catch (Exception e)
			{
				return OperationResult.Failed(Properties.Resources.InvoiceService_SendMailFailed, e);
			}

			return OperationResult.Succeeded();
		}

		[NotNull]
		public IList<ts_DataOwnerGroup> GetOwnerGroups()
		{
			// Only owner groups from the current user's groups with the Invoice permission area
			// and write permission are offered.
			return ts_evt.Security.User.UserGroups.Where(n => n.PermissionArea == ts_DataPermission.ts_PermissionArea.Invoice && n.HasWritePermission == GroupRight.Write).Select(n => n.OwnerGroup).ToList();
		}
	}
}
