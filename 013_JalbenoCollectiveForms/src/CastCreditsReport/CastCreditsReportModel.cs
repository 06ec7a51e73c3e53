/*
 * Holds the builder's shared state. Formats, column definitions, table and header are set once in
 * the builder's constructor, while the period, settings and loaded credits are replaced on each
 * CreateDocument run.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Orchester;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Collective.Forms.CastCreditsReport
{
	internal class CastCreditsReportModel
	{
		public CastCreditsReportSettings Settings { get; set; }
		public Zeitraum Period { get; set; }
		public IList<ts_DataCastCredits> CastCredits { get; set; }
		public TsFormat CastCreditFormat { get; set; }
		public TsFormat ContractFormat { get; set; }
		public TableElement Table { get; set; }
		public TextElement DocumentHeader { get; set; }
		public HashSet<CastCreditsReportColumnSetting> ColumnSettings { get; set; }

	}
}
