/*
 * Stores an invoice and loads its positions and billed stays on first access. The sums are added
 * up from the positions. Save first checks the recipient, then writes the invoice, its positions
 * and any stays not yet linked, and keeps a copy for RejectChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Invoice
{
    /// <summary>
    /// An invoice with its positions; the stays it bills name it by their InvoiceId.
    /// </summary>
    [Table("ts_invoice", "invoiceid")]
    public class ts_DataInvoice : ts_DataObject
    {
        public enum InvoiceStatus
        {
            Created,
            Sent
        }

        private List<ts_DataInvoicePosition> m_invoicePositions;
        private List<ts_DataTravelStep> m_travelSteps;
        private ts_DataInvoice m_stored;

        public int InvoiceId { get; set; }
        public int Invoicenumber { get; set; }
        public DateTime InvoiceDate { get; set; }
        public int? RecipientId { get; set; }
        public int? OwnerGroupId { get; set; }
        public string Note { get; set; }
        public InvoiceStatus Status { get; set; }

        public ts_DataPerson Recipient
        {
            // Queries the database on every read. A null value clears the id.
            get { return RecipientId.HasValue ? ts_DataObject.Load<ts_DataPerson>(null, "personid = @p0", RecipientId.Value).FirstOrDefault() : null; }
            set { RecipientId = value?.PersonId; }
        }

        public ts_DataOwnerGroup OwnerGroup
        {
            get { return OwnerGroupId.HasValue ? ts_DataObject.Load<ts_DataOwnerGroup>(null, "ownergroupid = @p0", OwnerGroupId.Value).FirstOrDefault() : null; }
            set { OwnerGroupId = value?.OwnerGroupId; }
        }

        public List<ts_DataInvoicePosition> InvoicePositions
        {
            get
            {
                if (m_invoicePositions == null)
                {
                    // A new invoice with id 0 starts with an empty list and runs no query. Each
                    // loaded position gets a reference back to this invoice.
                    m_invoicePositions = InvoiceId == 0 ? new List<ts_DataInvoicePosition>() : ts_DataObject.Load<ts_DataInvoicePosition>(null, "invoiceid = @p0", InvoiceId);
                    foreach (var position in m_invoicePositions)
                    {
                        position.Invoice = this;
                    }
                }
                return m_invoicePositions;
            }
        }

        /// <summary>
        /// The stays billed by this invoice; a new one gets the invoice id when the invoice is saved.
        /// </summary>
        public List<ts_DataTravelStep> TravelStep
        {
            get
            {
                // A new invoice starts with an empty list. Stays added to it are linked by Save.
                return m_travelSteps ?? (m_travelSteps = InvoiceId == 0
                    ? new List<ts_DataTravelStep>()
                    : ts_DataObject.Load<ts_DataTravelStep>(null, "invoiceid = @p0", InvoiceId));
            }
        }

        /// <summary>
        /// The number the next invoice gets: one past the highest stored.
        /// </summary>
        public int GetLastInvoiceNumber
        {
            // Reads the database on each access. With highest number 41 it gives 42, and with no
            // invoices coalesce gives 0 + 1 = 1.
            get { return Convert.ToInt32(ts_evt.aktConnection.ExecuteScalar("select coalesce(max(invoicenumber), 0) + 1 from ts_invoice")); }
        }

        /// <summary>
        /// The number the next position gets: one past the highest of this invoice.
        /// </summary>
        public int GetLastInvoicePositionNumber
        {
            // For positions 1, 2 and 5 it gives 6, and with no positions it gives 1.
            get { return InvoicePositions.Count == 0 ? 1 : InvoicePositions.Max(p => p.Position) + 1; }
        }

        public decimal NetSum => InvoicePositions.Sum(p => p.NetAmount);

        public decimal TaxSum => InvoicePositions.Sum(p => p.TaxAmount);

        public decimal GrossSum => InvoicePositions.Sum(p => p.GrossAmount);

        public new bool Save()
        {
            // Drops the message and returns only the result.
            return Save(out _);
        }

        public bool Save(out string message)
        {
            message = string.Empty;
            // Without a recipient, nothing is written and the message explains why.
            if (RecipientId == null)
            {
                message = "The invoice has no recipient.";
                return false;
            }
            // The invoice row is written before its positions and stays, which then take the
            // InvoiceId it has after saving.
            base.Save();
            foreach (var position in InvoicePositions)
            {
                // Sets the back reference again, covering positions added without it.
                position.Invoice = this;
                position.Save();
            }
            // Only stays whose InvoiceId differs are rewritten.
            foreach (var step in TravelStep.Where(s => s.InvoiceId != InvoiceId))
            {
                step.InvoiceId = InvoiceId;
                step.Save();
            }
            // MemberwiseClone makes a shallow snapshot of the saved values for RejectChanges.
            m_stored = (ts_DataInvoice)MemberwiseClone();
            return true;
        }

        public new bool Delete()
        {
            base.Delete();
            return true;
        }

        /// <summary>
        /// Returns to the values last loaded or saved.
        /// </summary>
        public void RejectChanges()
        {
            // Uses the snapshot from the last Save or else reloads the stored row. A new, never
            // saved invoice has neither, and nothing changes.
            var stored = m_stored ?? (InvoiceId == 0 ? null : ts_DataObject.Load<ts_DataInvoice>(null, "invoiceid = @p0", InvoiceId).FirstOrDefault());
            if (stored == null)
            {
                return;
            }
            Invoicenumber = stored.Invoicenumber;
            InvoiceDate = stored.InvoiceDate;
            RecipientId = stored.RecipientId;
            OwnerGroupId = stored.OwnerGroupId;
            Note = stored.Note;
            Status = stored.Status;
            // Setting the list to null makes the next access reload the positions from the
            // database.
            m_invoicePositions = null;
        }

        /// <summary>
        /// Gives for example "42 " followed by the invoice date in the current culture's short
        /// format.
        /// </summary>
        public override string ToString() => Invoicenumber + " " + InvoiceDate.ToShortDateString();
    }
}
