/*
 * Carries the user's filter choices to the builder. CastCreditTypes and IsRedeemed are null when
 * the settings control finds no narrowing choice.
 */
using System.Collections.Generic;
using Jalbeno.Framework.Annotations;
using Jalbeno.DataClasses.Orchester;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Collective.Forms.CastCreditsReport
{
	internal class CastCreditsReportSettings
	{
		[CanBeNull]
		public IList<Jalbeno.DataClasses.Personal.ts_DataContractType> ContractTypes { get; set; }
		[CanBeNull]
		public IList<ts_DataCastCreditTypes> CastCreditTypes { get; set; }
		public bool? IsRedeemed { get; set; }
	}
}
