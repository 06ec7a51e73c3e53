/*
 * Builds the cast credits document: a bold title line, then one table that lists credits under a
 * spanning row for each contract. The constructor prepares the formats, the column definitions and
 * an empty document once. Each CreateDocument call then stores the period and settings in the
 * shared model, rewrites the title, reloads the credits through the current connection and refills
 * the table. Every step reads from and writes to the single model instance, so the steps must run
 * in this order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Orchester;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Collective.Forms.CastCreditsReport
{
	internal class CastCreditsReportBuilder
	{
		/// <summary>
		/// Resolved from the dependency container when the builder is constructed, and used only
		/// for the background colour of contract rows.
		/// </summary>
		private readonly IColorService m_colorService = Dependency.Resolve<IColorService>();
		private readonly CastCreditsReportModel m_model = new();
		public CastCreditsReportBuilder()
		{
			// Order matters: InitializeDocument sizes the table from ColumnSettings.Count(), so
			// the columns must exist first. With the four columns defined here, the table gets
			// four columns.
			InitializeFormat();
			InitializeColumnSettings();
			InitializeDocument();
		}
		private void InitializeDocument()
		{
			Document = new TsDocument();
			m_model.Table = new TableElement(Document, m_model.ColumnSettings.Count());
			m_model.DocumentHeader = new TextElement(Document);
			// The header is added before the table, so it prints above it.
			Document.Elements.Add(m_model.DocumentHeader);
			Document.Elements.Add(m_model.Table);
		}

		private void InitializeFormat()
		{
			m_model.CastCreditFormat = TsFormat.DefaultTableFormat();
			m_model.ContractFormat = TsFormat.DefaultHeaderFormat();
			// Contract rows start from the header style, then get borders on every side and a
			// system colour as their background.
			m_model.ContractFormat.Border.SetForAllDefault();
			m_model.ContractFormat.BackColor = m_colorService.GetSystemColor(SystemColorType.MaTimeplanProduction);
		}

		public void CreateDocument(Zeitraum period, CastCreditsReportSettings settings)
		{
			m_model.Settings = settings;
			m_model.Period = period;
			InitializeDocumentHeader();
			LoadCastCreditList();
			BuildDocument();
		}
		private void InitializeDocumentHeader()
		{
			m_model.DocumentHeader.Format.Font = new Font(ts_evt.DefaultFontFamily, 16, FontStyle.Bold);
			m_model.DocumentHeader.Text = string.Format(Properties.Resources.CastCreditsReportBuilder_DocumentHeader_Caption, m_model.Period.PrettyPrint());
		}

		private void BuildDocument()
		{
			// Clearing the rows lets the same builder run again for a new period without stacking
			// old rows, while the column count set in the constructor is kept.
			m_model.Table.Rows.Clear();
			AddColumnCaptionRow();
			// Credits are grouped by their contract, and the groups are ordered by the sort value
			// of the contract's department for the period. When no department is found, the key is
			// null. Within a group, credits keep the order in which they were loaded.
			var _castCreditsPerContractGroups = m_model.CastCredits.GroupBy(cc => cc.Contract).OrderBy(cc => cc.Key.GetContractDepartment(m_model.Period)?.Sort);
			foreach (var _castCreditsPerContractGroup in _castCreditsPerContractGroups)
			{
				AddContractRow(_castCreditsPerContractGroup.Key);
				foreach (var _castCredit in _castCreditsPerContractGroup)
				{
					AddCastCreditRow(_castCredit);
				}
			}
		}
		private void InitializeColumnSettings()
		{
			m_model.ColumnSettings = new HashSet<CastCreditsReportColumnSetting>
			{
				new(30, Properties.Resources.CastCreditsReportBuilder_AquiredOnDateColumn_Caption, credit => credit.AcquiredOnDate.ToShortDateString()),
				new(50, Properties.Resources.CastCreditsReportBuilder_ServiceCastColumn_Caption, GetServiceCastText),
				new(50, Properties.Resources.CastCreditsReportBuilder_ReplacementCastColumn_Caption, GetReplacementCastText),
				new(50, Properties.Resources.CastCreditsReportBuilder_NoteColumn_Caption, credit => credit.Note.ToString())
			};
		}
		/// <summary>
		/// Both cast helpers return an empty cell when the matching id has no value; otherwise they
		/// format the linked record with a field template.
		/// </summary>
		private string GetServiceCastText(ts_DataCastCredits castCredit)
		{
			if (!castCredit.ServiceCastId.HasValue)
				return string.Empty;
			return castCredit.ServiceCast.ToString("[Date] [StartTime] [ActivityType.ShortName] [Title]");
		}
		private string GetReplacementCastText(ts_DataCastCredits castCredit)
		{
			if (!castCredit.ReplacementCastId.HasValue)
				return string.Empty;
			return castCredit.ReplacementCast.ToString("[Person.SearchName]");
		}

		private void AddColumnCaptionRow()
		{
			var _row = m_model.Table.AddNewRow();
			_row.Format = m_model.CastCreditFormat;
			var _colCounter = 0;
			// The caption row and the credit rows enumerate the same ColumnSettings set, so
			// caption, width and cell text line up by position.
			foreach (var _s in m_model.ColumnSettings)
			{
				_row.Cells[_colCounter].Text = _s.ColCaption;
				m_model.Table.Cols[_colCounter].ColWidth = _s.ColWidth;
				_colCounter++;
			}
		}
		private void AddCastCreditRow(ts_DataCastCredits castCredit)
		{
			var _row = m_model.Table.AddNewRow();
			_row.Format = m_model.CastCreditFormat;
			var _colCounter = 0;
			foreach (var _s in m_model.ColumnSettings)
			{
				_row.Cells[_colCounter].Text = _s.GetCellText(castCredit);
				_colCounter++;
			}
		}
		private void AddContractRow(ts_DataContract contract)
		{
			var _row = m_model.Table.AddNewRow();
			_row.Format = m_model.ContractFormat;
			// The first cell spans every table column (four here), so the contract text fills the
			// whole row.
			_row.Cells[0].ColSpan = m_model.Table.Cols.Count;
			_row.Cells[0].Text = contract.ToString("FullNameAndDepartmentAndPeriod");
		}
		private void LoadCastCreditList()
		{
			// The filter takes the period and the user's settings as they are, so null lists and a
			// null IsRedeemed are passed through unchanged.
			m_model.CastCredits = new ts_DataCastCredits_C(ts_evt.aktConnection, new CastCreditFilter
			{
				Period = m_model.Period,
				ContractTypes = m_model.Settings.ContractTypes,
				CastCreditTypes = m_model.Settings.CastCreditTypes,
				IsRedeemed = m_model.Settings.IsRedeemed,
			});
			// Runs after the list is loaded and before BuildDocument, which groups on each
			// credit's Contract.
			ts_DataCastCredits_C.LoadContracts(m_model.CastCredits);
		}
		/// <summary>
		/// Created once in InitializeDocument; CreateDocument refills this same instance rather
		/// than replacing it.
		/// </summary>
		public TsDocument Document { get; private set; }
	}
}
