using System;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Orchester
{
    /// <summary>
    /// A cast credit of a contract: acquired on a date through a service cast, redeemed through a replacement cast.
    /// </summary>
    [Table("castcredits", "castcreditid")]
    public class ts_DataCastCredits : ts_DataObject
    {
        public int CastCreditId { get; set; }
        public int ContractId { get; set; }
        public int? CastCreditTypeId { get; set; }
        public DateTime AcquiredOnDate { get; set; }
        public int? ServiceCastId { get; set; }
        public int? ReplacementCastId { get; set; }
        private string m_note;

        /// <summary>
        /// Empty, never null, when there is none.
        /// </summary>
        public string Note
        {
            get => m_note ?? string.Empty;
            set => m_note = value;
        }
        public bool IsRedeemed { get; set; }

        [NotStored]
        public ts_DataContract Contract { get; set; }

        public ts_DataCast ServiceCast => ServiceCastId.HasValue ? Load<ts_DataCast>(null, "castid = @p0", ServiceCastId.Value).FirstOrDefault() : null;

        public ts_DataCast ReplacementCast => ReplacementCastId.HasValue ? Load<ts_DataCast>(null, "castid = @p0", ReplacementCastId.Value).FirstOrDefault() : null;
    }
}
