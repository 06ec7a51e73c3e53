/*
 * Describes one report column: its width, its caption-row text and a delegate that turns a cast
 * credit into that column's cell text.
 */
using System;

namespace Jalbeno.Collective.Forms.CastCreditsReport
{
	internal class CastCreditsReportColumnSetting
	{
		public CastCreditsReportColumnSetting(int colWidth, string colCaption, Func<DataClasses.Orchester.ts_DataCastCredits, string> getCellText)
		{
			ColWidth = colWidth;
			ColCaption = colCaption;
			GetCellText = getCellText;
		}
		public double ColWidth { get; set; }
		public string ColCaption { get; set; }
		public Func<DataClasses.Orchester.ts_DataCastCredits, string> GetCellText;
	}
}
