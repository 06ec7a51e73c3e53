/*
 * Turns performance budget rows into a printable document of tables. Rows are grouped by a
 * configurable key, and columns are summed per group and across the report. Per-column flags from
 * GetColumnAttributes decide which cells are right-aligned, added into the costs and income
 * totals, and printed in subtotal rows. A contribution margin and its percentage are derived per
 * row, and the percentage is averaged in the totals. The two pairs of column setting classes wrap
 * inner settings for XML storage; each inner class keeps ids and loads the matching cached objects
 * once, on first read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.Budget.Properties;
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.Forms.Plan;
using Jalbeno.Dispo.Cast;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Dynamic.ConvertibleProperties;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Utility;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Budget.PerformanceBudgetRapport
{
	public class PerformanceBudgetRapportRenderer
	{
		/// <summary>
		/// Flags for one plan column, kept at the same index as the column in the plan's column
		/// list. A column can be numeric without being a costs or income column, for example a
		/// computed margin column.
		/// </summary>
		private struct ColumnAttribute
		{
			public bool IsCostsColumn { get; set; }
			public bool IsIncomeColumn { get; set; }
			public bool IsNumericColumn { get; set; }
		}

		/// <summary>
		/// Supplies the plan (columns, page and grouping settings), the header text and an optional
		/// grouping override.
		/// </summary>
		private readonly PerformanceBudgetRapportRuntimeSettings m_settings;

		public PerformanceBudgetRapportRenderer(PerformanceBudgetRapportRuntimeSettings settings)
		{
			m_settings = settings;
		}

		/// <summary>
		/// Each group is rendered in turn. When OnlySum is off, a group gets its own table with a
		/// bold gray title row, one row per item and a subtotal row. When OnlySum is on, a single
		/// table gets one compact subtotal row per group. The grand total row comes last in both
		/// modes.
		/// </summary>
		public TsDocument CreateDocument(IList<IPerformanceBudgetRow> sourceList)
		{
			TsDocument doc = new TsDocument();

			doc.Elements.Add(new TextElement(doc, m_settings.Plan.Field1) { Format = { Font = DefaultReportFonts.DefaultHeaderFont } });
			doc.Elements.Add(new TextElement(doc, m_settings.Header) { Format = { Font = DefaultReportFonts.DefaultHeaderFont } });
			doc.Landscape = m_settings.Plan.PerformanceBudgetPlanSettings.PageSettings.LandScape;
			IDocumentBuilder builder = Core.InversionOfControl.Dependency.Resolve<IDocumentBuilder>();
			builder.SetFooterDefault(doc);

			// All body cells share these format instances, and the header cells share fHeader, so
			// a change to one shared format shows in every cell that uses it.
			TsFormat fCell = new TsFormat { Font = new Font(ts_evt.DefaultFontFamily, 7) };
			fCell.Border.SetForAllDefault();
			TsFormat fCellNumeric = (TsFormat)fCell.Clone();
			TsFormat fHeader = (TsFormat)fCell.Clone();
			fCellNumeric.HorizontalAlignment = HAlign.Right;

			var cols = m_settings.Plan.PlanCols;
			var colAttributes = GetColumnAttributes(cols);
			// Number of leading text columns that the label cell of a subtotal or total row spans.
			var colCount = GetNumberOfInfoCols(colAttributes);
			// Indexes of the computed columns, or -1 when the plan has no such column; each block
			// below is skipped for -1.
			var incomeSum = GetSumCol(cols, "incomeSumFromColumns");
			var costsSum = GetSumCol(cols, "costsSumFromColumns");
			var contributionMarginSum = GetSumCol(cols, "contributionMarginFromColumns");
			var contributionMarginPercentSum = GetSumCol(cols, "contributionMarginPercentFromColumns");

			var groupList = GroupData(sourceList);

			//Sum
			var sumList = new double[cols.Count];
			int performanceCount = 0;
			int otherItemsCount = 0;
			// Number of rows that contributed a margin percentage; it is the divisor for the
			// report-wide average.
			int percentCount = 0;

			TableElement table = null;

			if (m_settings.Plan.PerformanceBudgetPlanSettings.OnlySum)
			{
				// In sum-only mode one table with a single header row is created up front, and
				// every group appends its subtotal row to it.
				table = MakeTable(doc, cols, fHeader, 1);
			}

			int rowCount = 0;
			string str = null;
			foreach (var group in groupList)
			{
				var localSumList = new double[cols.Count];
				var localPerformanceCounter = 0;
				var localOtherItemsCount = 0;
				var localPercentCount = 0;

				if (!m_settings.Plan.PerformanceBudgetPlanSettings.OnlySum)
				{
					table = MakeTable(doc, cols, fHeader, 2);
					// Row 0 is the caption row from MakeTable, so item rows start at 1 in each new
					// table.
					rowCount = 0;
				}

				if (!m_settings.Plan.PerformanceBudgetPlanSettings.OnlySum)
				{
					rowCount++;
					table.AddNewRow();
					table.Rows[rowCount].Cells[0].Text = group.Key;
					table.Rows[rowCount].Cells[0].ColSpan = cols.Count;
					table.Rows[rowCount].Cells[0].Format = (TsFormat)fHeader.Clone();
					table.Rows[rowCount].Cells[0].Format.Font = new Font(table.Rows[rowCount].Cells[0].Format.Font, FontStyle.Bold);
					table.Rows[rowCount].Cells[0].Format.BackColor = Color.LightGray;
				}

				// Inside a group, items are listed by date and then by start.
				foreach (var pb in group.OrderBy(n => n.Date).ThenBy(n => n.Start))
				{
					if (!m_settings.Plan.PerformanceBudgetPlanSettings.OnlySum)
					{
						table.AddNewRow();
						rowCount++;
					}

					// Only PerformancesBg rows are counted, split into performances and other
					// items. The counts drive the subtotal texts.
					if (pb is PerformancesBg)
					{
						if (pb.IsPerformance)
						{
							localPerformanceCounter++;
						}
						else
						{
							localOtherItemsCount++;
						}
					}

					var rowConverter = new PerformanceBudgetRowConverter(pb);
					double localCostsSum = 0;
					double localIncomeSum = 0;

					// The converter is positioned on its row before any values are read from it.
					rowConverter.MoveNext();

					for(var i = 0; i < cols.Count; i++)
					{
						table.Rows[rowCount].Cells[i].Format = colAttributes[i].IsNumericColumn ? fCellNumeric : fCell;

						// Reads the formatted value for the column's first layout entry into str,
						// using that column's converter settings. A false result leaves the cell
						// empty and adds nothing to the sums.
						if(rowConverter.GetValue(cols[i].Layout[0].ContentPath, ref str, string.Empty, cols[i].Layout[0].ConverterSettings))
						{
							if (!m_settings.Plan.PerformanceBudgetPlanSettings.OnlySum)
							{
								table.Rows[rowCount].Cells[i].Value = str;
							}

							if (colAttributes[i].IsCostsColumn || colAttributes[i].IsIncomeColumn)
							{
								double tryCosts;

								// Only text that parses as a double adds to the sums; unparsable
								// text is shown but not counted.
								if (double.TryParse(str, out tryCosts))
								{
									localSumList[i] += tryCosts;

									if (colAttributes[i].IsCostsColumn)
									{
										localCostsSum += tryCosts;
									}
									else if (colAttributes[i].IsIncomeColumn)
									{
										localIncomeSum += tryCosts;
									}
								}
							}
						}

					}

					if (incomeSum > -1)
					{
						// The computed income and costs columns receive the row totals of all
						// income or costs columns. For example, fees 300 and workforce costs 450
						// give a costs sum of 750.
						localSumList[incomeSum] += localIncomeSum;
						if (!m_settings.Plan.PerformanceBudgetPlanSettings.OnlySum)
						{
							table.Rows[rowCount].Cells[incomeSum].Value = localIncomeSum.ToString("N2");
							table.Rows[rowCount].Cells[incomeSum].Format = fCellNumeric;
						}
					}

					if (costsSum > -1)
					{
						localSumList[costsSum] += localCostsSum;
						if (!m_settings.Plan.PerformanceBudgetPlanSettings.OnlySum)
						{
							table.Rows[rowCount].Cells[costsSum].Value = localCostsSum.ToString("N2");
							table.Rows[rowCount].Cells[costsSum].Format = fCellNumeric;
						}
					}

					// The margin is computed for PerformancesBg rows only; other row types leave
					// this cell empty and add nothing.
					if (contributionMarginSum > -1 && pb is PerformancesBg)
					{
						localSumList[contributionMarginSum] += localIncomeSum - localCostsSum;

						if (!m_settings.Plan.PerformanceBudgetPlanSettings.OnlySum)
						{
							table.Rows[rowCount].Cells[contributionMarginSum].Value = (localIncomeSum - localCostsSum).ToString("N2");
							table.Rows[rowCount].Cells[contributionMarginSum].Format = fCellNumeric;
						}
					}

					if (contributionMarginPercentSum > -1 && pb is PerformancesBg)
					{
						// Rows without positive income get no percentage and are left out of the
						// average, which avoids a division by zero. Example: income 1000 and costs
						// 750 give (1000 - 750) / 1000 * 100 = 25.00.
						if (localIncomeSum > 0)
						{
							double contributionMarginPercent = Math.Round((localIncomeSum - localCostsSum) / localIncomeSum * 100, 2, MidpointRounding.AwayFromZero);
							localSumList[contributionMarginPercentSum] += contributionMarginPercent;
							localPercentCount++;
							if (!m_settings.Plan.PerformanceBudgetPlanSettings.OnlySum)
							{
								table.Rows[rowCount].Cells[contributionMarginPercentSum].Value = contributionMarginPercent.ToString("N2");
							}
						}

						if (!m_settings.Plan.PerformanceBudgetPlanSettings.OnlySum)
						{
							table.Rows[rowCount].Cells[contributionMarginPercentSum].Format = fCellNumeric;
						}
					}
				}

				// Subtotal row of the group, filled after all item rows.
				rowCount++;
				table.AddNewRow();

				double sum = 0;

				for (var i = 0; i < cols.Count; i++)
				{
					if (colAttributes[i].IsNumericColumn)
					{
						// The group subtotal is added into the report-wide sums before it is
						// printed, so the grand total equals the sum of the group subtotals.
						sumList[i] += localSumList[i];
						table.Rows[rowCount].Cells[i].Value = localSumList[i].ToString("N2");
						sum += localSumList[i];
						table.Rows[rowCount].Cells[i].Format = fCellNumeric;
					}
					else
					{
						table.Rows[rowCount].Cells[i].Format = fCell;
					}
				}

				if (contributionMarginPercentSum > -1)
				{
					// Group average of the per-row margin percentages. The divisor counts only
					// rows with income above zero, which are the rows that added a percentage. A
					// group without such rows shows zero.
					table.Rows[rowCount].Cells[contributionMarginPercentSum].Value = (localPercentCount > 0 ? localSumList[contributionMarginPercentSum] / localPercentCount : 0).ToString("N2");
					table.Rows[rowCount].Cells[contributionMarginPercentSum].Format = fCellNumeric;
				}

				// The label cell spans the leading text columns, so it sits to the left of the
				// first numeric column.
				table.Rows[rowCount].Cells[0].ColSpan = colCount;
				table.Rows[rowCount].Cells[0].Format = fCell;

				if (!m_settings.Plan.PerformanceBudgetPlanSettings.OnlySum)
				{
					// The "other activities" part is only filled when the group holds
					// non-performance items; otherwise an empty string is passed into the sum
					// text.
					var otherActivitiesText = localOtherItemsCount > 0 ? string.Format(Resources.PerformanceCostsIncomeRapport_Document_PerformanceSumOtherActivitiesTest, localOtherItemsCount) : string.Empty;
					table.Rows[rowCount].Cells[0].Value = string.Format(Resources.PerformanceCostsIncomeRapport_Document_PerformanceSumText, group.Key, localPerformanceCounter, otherActivitiesText);
				}
				else
				{
					//create compact output for result list
					table.Rows[rowCount].Cells[0].Value = group.Key + string.Format(" ({0} / {1})", localPerformanceCounter, localOtherItemsCount);
				}

				performanceCount += localPerformanceCounter;
				otherItemsCount += localOtherItemsCount;
				percentCount += localPercentCount;

				if (!m_settings.Plan.PerformanceBudgetPlanSettings.OnlySum)
				{
					// Adds an empty paragraph to separate this group's table from the next
					// element.
					doc.Elements.Add(new TextElement(doc, string.Empty));
				}
			}

			if (!m_settings.Plan.PerformanceBudgetPlanSettings.OnlySum)
			{
				// In detail mode the grand total gets its own table. In sum-only mode it is
				// appended below the group rows of the shared table.
				table = MakeTable(doc, cols, fHeader, 1);
				rowCount = 0;
			}

			// Counts of non-performance items only appear in the total text when there is at least
			// one.
			var noPerformanceCountText = otherItemsCount > 0 ? string.Format(Resources.PerformanceCostsIncomeRapport_Document_NoPerformanceCountText, otherItemsCount) : string.Empty;
			var performanceSumText = string.Format(
				Resources.PerformanceCostsIncomeRapport_Document_TotalPerformanceText,
				performanceCount,
				noPerformanceCountText);

			rowCount++;
			table.AddNewRow();
			table.Rows[rowCount].Cells[0].ColSpan = colCount;
			table.Rows[rowCount].Cells[0].Value = performanceSumText;
			table.Rows[rowCount].Cells[0].Format = fCell;

			double grandsum = 0;

			for (var i = 0; i < cols.Count; i++)
			{
				if (colAttributes[i].IsNumericColumn)
				{
					table.Rows[rowCount].Cells[i].Value = sumList[i].ToString("N2");
					grandsum += sumList[i];
					table.Rows[rowCount].Cells[i].Format = fCellNumeric;
				}
				else
				{
					table.Rows[rowCount].Cells[i].Format = fCell;
				}
			}

			if (contributionMarginPercentSum > -1)
			{
				// Same averaging over the whole report: the summed row percentages are divided by
				// the number of rows that added a percentage. Without such rows it shows zero.
				table.Rows[rowCount].Cells[contributionMarginPercentSum].Value = (percentCount > 0 ? sumList[contributionMarginPercentSum] / percentCount : 0).ToString("N2");
				table.Rows[rowCount].Cells[contributionMarginPercentSum].Format = fCellNumeric;
			}

			return doc;
		}

		/// <summary>
		/// Returns the index of the first numeric column, or 1 when no column is numeric. Example:
		/// columns [title, stage, costs, income] give 2.
		/// </summary>
		private static int GetNumberOfInfoCols(IList<ColumnAttribute> cols)
		{
			for (int i = 0; i < cols.Count; i++)
			{
				if(cols[i].IsNumericColumn)
				{
					return i;
				}
			}

			return 1;
		}

		/// <summary>
		/// Finds a computed column by the content path of its first layout entry, compared without
		/// regard to case; returns -1 if absent.
		/// </summary>
		private static int GetSumCol(IList<ts_DataPlanColumn> cols, string name)
		{
			for (int i = 0; i < cols.Count; i++)
			{
				if (cols[i].Layout[0].ContentPath.EqualsIC(name))
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// The converter is built without a row and is only used to look up the converter field for
		/// each content path.
		/// </summary>
		private IList<ColumnAttribute> GetColumnAttributes(IList<ts_DataPlanColumn> cols)
		{
			var att = new List<ColumnAttribute>(m_settings.Plan.PlanCols.Count);
			var converter = new PerformanceBudgetRowConverter(null);

			foreach(var col in cols)
			{
				var columnAttribute = new ColumnAttribute();
				var contentPath = col.Layout[0].ContentPath;

				// The three computed paths are always numeric. They are not marked as costs or
				// income, so they are never parsed into the row totals.
				if (contentPath.EqualsAnyIC("contributionMarginFromColumns",
					"contributionMarginPercentFromColumns",
					"costsSumFromColumns"))
				{
					columnAttribute.IsNumericColumn = true;
				}
				else
				{
					var converterField = converter.GetConverterField(contentPath);

					if (converterField != null)
					{
						var converterFieldType = converterField.GetType();

						// The comparison uses type names, so
						// typeof(DynamicNumberConverterField<>).Name matches every closed version
						// of that generic type, whatever its type argument.
						if (converterFieldType.Name.EqualsAny(typeof (FeesConverterField).Name,
							typeof (DynamicNumberConverterField<>).Name, typeof (CostsConverterField).Name))
						{
							columnAttribute.IsNumericColumn = true;
							// Within the numeric fields, six fixed paths count as costs and two
							// count as income; any other numeric column is only summed per column.
							columnAttribute.IsCostsColumn = contentPath.EqualsAnyIC(PerformanceBudgetRowConverter.Costs,
								PerformanceBudgetRowConverter.Fees,
								PerformanceBudgetRowConverter.RoyaltyCosts,
								PerformanceBudgetRowConverter.RoyaltyMusicCosts,
								PerformanceBudgetRowConverter.RoyaltyChoreographyCosts,
								PerformanceBudgetRowConverter.WorkforceCosts);
							columnAttribute.IsIncomeColumn = contentPath.EqualsAnyIC(PerformanceBudgetRowConverter.IncomeActual,
								PerformanceBudgetRowConverter.IncomeMiddleCase);
						}
					}
				}

				att.Add(columnAttribute);
			}

			return att;
		}

		/// <summary>
		/// Maps the report type to its header text; any other type leaves it empty. With production
		/// lump sums, the production costs text is joined to it using a " - " separator.
		/// </summary>
		private static string SetReportHeader(ReportType reportType, BudgetGroupBy groupBy, bool withProductionLumpSums)
		{
			string header = string.Empty;
			switch (reportType)
			{
				case ReportType.Costs:
					header = Resources.PerformanceCostsIncomeRapport_CostsReportHeader;
					break;
				case ReportType.Profit:
					header = Resources.PerformanceCostsIncomeRapport_ProfitReportHeader;
					break;
				case ReportType.ProfitByMiddleCase:
					header = Resources.PerformanceCostsIncomeRapport_ProfitMiddleCaseHeader;
					break;
				default:
					break;
			}

			if (withProductionLumpSums)
			{
				header = header.Add(Resources.PerformanceCostsIncomeRapport_WithProductionCosts, " - ");
			}

			return header;
		}


		private IEnumerable<IGrouping<string, IPerformanceBudgetRow>> GroupData(IList<IPerformanceBudgetRow> sourceList)
		{
			// A grouping set at runtime takes precedence over the grouping stored in the plan.
			switch (m_settings.RuntimeBudgetGroupBy ?? m_settings.Plan.PerformanceBudgetPlanSettings.BudgetGroupBy)
			{
				case BudgetGroupBy.Production:
					// GroupBy keeps groups in the order their keys first appear in the source
					// list; only the variant below sorts them by title.
					return sourceList.GroupBy(n => n.Production.Title);

				case BudgetGroupBy.ProductionOrderByTitle:
					return sourceList.GroupBy(n => n.Production.Title).OrderBy(n => n.Key);

				case BudgetGroupBy.Stage:
					return sourceList.GroupBy(n => n.StageName);

				case BudgetGroupBy.Price:
					return sourceList.GroupBy(n => n.PriceName);

				case BudgetGroupBy.ProductionMainGenreSort:
					// The sort is applied before grouping, so groups come out in main genre order;
					// the key is the main genre name.
					return sourceList
						.OrderBy(n => n.Production.Genre.MainGenre.Sort)
						.GroupBy(n => n.Production.Genre.MainGenre.Name);
				case BudgetGroupBy.ProductionGenreSort:
					return sourceList
						.OrderBy(n => n.Production.Genre.MainGenre.Sort)
						.ThenBy(n => n.Production.Genre.Sort)
						.GroupBy(n => n.Production.Genre.Name);
				default:
					// Default grouping is by month, with the key formatted as year and full month
					// name using the current culture.
					return sourceList.GroupBy(n => n.Date.ToString("yyyy MMMM"));
			}
		}

		/// <summary>
		/// The table is added to the document at once, so tables appear in the order they are
		/// created. Row 0 holds the column captions. headerCols replaces the HeaderRowCount of 2
		/// from the initializer.
		/// </summary>
		private static TableElement MakeTable(TsDocument doc, IList<ts_DataPlanColumn> cols, TsFormat fHeader, int headerCols)
		{
			TableElement t = new TableElement(doc, cols.Count) { HeaderRowCount = 2 };
			t.Format.Border.SetForAllBold();
			t.HeaderRowCount = headerCols;
			t.SetDefaultRowHeight(0, HeightRule.AtLeast);
			doc.Elements.Add(t);

			t.AddNewRow();

			for (int index = 0; index < cols.Count; index++)
			{
				t.Cols[index].ColWidth = cols[index].ColumnWidth;
				// Every caption cell shares the fHeader instance.
				t.Rows[0].Cells[index].Format = fHeader;
				t.Rows[0].Cells[index].Text = cols[index].ColumnCaption;
			}

			return t;
		}
	}

	/// <summary>
	/// Exposes the base Settings object as the typed fee settings under XmlSetting. The getter
	/// returns null if Settings holds another type.
	/// </summary>
	public class PerformanceBudgetRapportFeeColumnSettings : ConverterFieldSettingBase
	{
		public PerformanceBudgetRapportFeeColumnSettings()
		{
			Settings = new PerformanceBudgetRapportFeeColumnInnerSettings();
		}

		public PerformanceBudgetRapportFeeColumnInnerSettings XmlSetting
		{
			get { return Settings as PerformanceBudgetRapportFeeColumnInnerSettings; }
			set { Settings = value; }
		}
	}

	[XmlRoot]
	public class PerformanceBudgetRapportFeeColumnInnerSettings
	{
		private HashSet<ts_DataOwnerGroup> m_ownerGroups;

		/// <summary>
		/// The parameterless constructor creates empty collections, which the XML serializer needs
		/// before it can fill them.
		/// </summary>
		public PerformanceBudgetRapportFeeColumnInnerSettings()
		{
			CostTypes = new CollectionWithFunctions<MaturityCostType>();
			OwnerGroupIds = new CollectionWithFunctions<int>();
		}

		/// <summary>
		/// Both collections are recreated and filled from the arguments.
		/// </summary>
		public PerformanceBudgetRapportFeeColumnInnerSettings(FeeOutput output, IList<MaturityCostType> costTypes, ts_DataRoleType.RoleTypeCategoryGroups roleTypeCategoryGroups, IList<int> ownerGroupIds, FeeValuePart feeValuePart)
		{
			CostTypes = new CollectionWithFunctions<MaturityCostType>();

			Output = output;
			CostTypes.AddRange(costTypes);
			RoleTypeCategoryGroups = roleTypeCategoryGroups;
			FeeValuePart = feeValuePart;
			OwnerGroupIds = new CollectionWithFunctions<int>();
			OwnerGroupIds.AddRange(ownerGroupIds);
		}

		[LocalizedDisplayName("PerformanceBudgetRapportFeeColumnInnerSettings_Output_Caption")]
		[Editor("Jalbeno.Core.Forms.UiEditors.Int64FlagsEditor, TS_Core.Forms", typeof(UITypeEditor))]
		public FeeOutput Output { get; set; }

		[LocalizedDisplayName("PerformanceBudgetRapportFeeColumnInnerSettings_RoleTypeCategoryGroups_Caption")]
		[Editor("Jalbeno.Core.Forms.UiEditors.Int64FlagsEditor, TS_Core.Forms", typeof(UITypeEditor))]
		public ts_DataRoleType.RoleTypeCategoryGroups RoleTypeCategoryGroups { get; set; }

		[LocalizedDisplayName("PerformanceBudgetRapportFeeColumnInnerSettings_CostTypes_Caption")]
		[Editor(typeof(GenericEnumListUIEditor<MaturityCostType>), typeof(UITypeEditor))]
		public CollectionWithFunctions<MaturityCostType> CostTypes { get; set; }

		[LocalizedDisplayName("PerformanceBudgetRapportFeeColumnInnerSettings_OwnerGroup_DisplayName")]
		[Editor("Jalbeno.Core.Forms.UiEditors.GroupUIEditor, TS_Core.Forms", typeof(UITypeEditor))]
		[TypeConverter(typeof(ExpandableObjectConverterCount))]
		public CollectionWithFunctions<int> OwnerGroupIds { get; set; }
		[Browsable(false)]
		[XmlIgnore]
		public HashSet<ts_DataOwnerGroup> OwnerGroups
		{
			get
			{
				if (m_ownerGroups == null)
					m_ownerGroups = ts_evt.BasicCache.GetEnumerableDataForPks<ts_DataOwnerGroup>(ts_BasicData.OwnerGroup, OwnerGroupIds).ToHashSet();

				return m_ownerGroups;
			}
		}

		[LocalizedDisplayName("PerformanceBudgetRapportFeeColumnInnerSettings_FeeValuePart_Caption")]
		[Editor("Jalbeno.Core.Forms.UiEditors.Int64FlagsEditor, TS_Core.Forms", typeof(UITypeEditor))]
		public FeeValuePart FeeValuePart { get; set; }
	}

	/// <summary>
	/// Same wrapper pattern as the fee column settings, for cost columns.
	/// </summary>
	public class PerformanceBudgetRapportCostColumnSettings : ConverterFieldSettingBase
	{
		public PerformanceBudgetRapportCostColumnSettings()
		{
			Settings = new PerformanceBudgetRapportCostColumnInnerSettings();
		}

		public PerformanceBudgetRapportCostColumnInnerSettings XmlSetting
		{
			get { return Settings as PerformanceBudgetRapportCostColumnInnerSettings; }
			set { Settings = value; }
		}
	}

	[XmlRoot]
	public class PerformanceBudgetRapportCostColumnInnerSettings
	{
		private HashSet<ts_DataProductionCostType> m_productionCostTypes;

		public PerformanceBudgetRapportCostColumnInnerSettings()
		{
			ProductionCostTypeIds = new CollectionWithFunctions<int>();
		}

		[Editor("Jalbeno.Core.Forms.UiEditors.ProductionCostUIEditor, TS_Core.Forms", typeof(UITypeEditor))]
		[TypeConverter(typeof(ExpandableObjectConverterCount))]
		public CollectionWithFunctions<int> ProductionCostTypeIds { get; set; }

		[Browsable(false)]
		[XmlIgnore]
		public HashSet<ts_DataProductionCostType> ProductionCostTypes
		{
			get
			{
				if (m_productionCostTypes == null)
					m_productionCostTypes = ts_evt.BasicCache.GetEnumerableDataForPks<ts_DataProductionCostType>(ts_BasicData.ProductionCost, ProductionCostTypeIds).ToHashSet();

				return m_productionCostTypes;
			}
		}
	}
}
