/*
 * Edits a performance budget plan layout in a dialog by binding its controls directly to the
 * layout passed to the constructor, so edits land in that object as the user types. General plan
 * settings, the header text and the page orientation bind to the layout itself, and the budget
 * options bind to its PerformanceBudgetPlanSettings. The column grid edits the layout's PlanCols
 * list: for each column, the content cell reads and writes the first layout entry's content path,
 * and the "..." cell hands that same entry to the plan settings service together with one shared
 * converter. OK and Cancel only set DialogResult and close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.Core.Forms.Plan;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Forms.Extensions;

namespace Jalbeno.Budget.PerformanceBudgetRapport
{
	public partial class PerformanceBudgetRapportSettingsDialog : Form
	{
		/// <summary>
		/// Created once by the static constructor, which also calls MoveNext on it once; every
		/// dialog instance passes this same instance to the settings service.
		/// </summary>
		private static readonly IConverter s_converter;
		private readonly IPlanSettingsService m_planSettingsService;
		private readonly BindingSource m_settingsBindingSource;
		private readonly BindingSource m_bindingSource;

		static PerformanceBudgetRapportSettingsDialog()
		{
			s_converter = new PerformanceBudgetRowConverter(null);
			s_converter.MoveNext();
		}

		public PerformanceBudgetRapportSettingsDialog( ts_DataPerformanceBudgetPlan m_layout, IPlanSettingsService planSettingsService)
		{
			m_planSettingsService = planSettingsService;
			InitializeComponent();

			// In designer mode only the service and designer controls exist; the readonly binding
			// sources stay null and nothing is bound.
			if (DesignUtilities.InDesignMode)
				return;

			// Typed by the layout class first, so the general settings control can set up its
			// bindings before the real layout is assigned.
			m_bindingSource = new BindingSource { DataSource = typeof(ts_DataPerformanceBudgetPlan) };

			InitWorkForcesLookUp();

			ctrlGeneralPlanSettings1.InitializeDataBindings(m_bindingSource);

			// The grid is typed to ts_DataPlanColumn while the five columns are defined; the
			// layout's PlanCols list replaces it once they all exist.
			ctrlDataClassGrid1.DataSource = typeof(ts_DataPlanColumn);
			ctrlDataClassGrid1.AllowAddNew = true;
			ctrlDataClassGrid1.AllowDelete = true;
			ctrlDataClassGrid1.AllowEditing = true;
			ctrlDataClassGrid1.Columns.Add(new GridColumn("Sort", Properties.Resources.PerformanceBudgetRapportSettingsDialog_OrderIndexColumnCaption, typeof(int)));
			ctrlDataClassGrid1.Columns.Add(new GridColumn(nameof(ts_DataPlanColumn.ColumnWidth), Properties.Resources.PerformanceBudgetRapportSettingsDialog_WidthColumnCaption, typeof(float)));
			ctrlDataClassGrid1.Columns.Add(new GridColumn(nameof(ts_DataPlanColumn.ColumnHeader), Properties.Resources.PerformanceBudgetRapportSettingsDialog_HeaderColumnCaption, typeof(string)));
			// Unbound content column: GetFieldName supplies the cell value and SetFieldName stores
			// the choice, with Key as both display and value member, so picking the first fixed
			// entry stores "incomeSumFromColumns" as the content path.
			ctrlDataClassGrid1.Columns.Add(new LookupGridColumn("#unboundContent#", Properties.Resources.PerformanceBudgetRapportSettingsDialog_ContentColumnCaption, typeof(string), GetFieldName, SetFieldName, new GridColumnLookupConfiguration { DynamicDataSource = GetDataSource, Columns = new[] { new ColumnConfiguration("Key", "", 200), new ColumnConfiguration("Value", "", 300), }, DisplayMember = "Key", ValueMember = "Key" }) { Width = 250 });
			// Shows the service's description of the row's settings; the cell button runs
			// OpenSettings for that row.
			ctrlDataClassGrid1.Columns.Add(new GridColumn("#btn#", "...", typeof(string), GetSettingsDescription) { ButtonAction = OpenSettings });

			ctrlDataClassGrid1.DataSource = m_layout.PlanCols;
			m_bindingSource.DataSource = m_layout;
			// Overwrites the layout's default output format with PDF every time the dialog is
			// constructed.
			m_layout.PlanSettings.DefaultOutputFormat = Framework.OutputFunction.PDF;

			// Typed source for the bindings below; the real settings object is assigned after all
			// bindings exist.
			m_settingsBindingSource = new BindingSource { DataSource = typeof(PerformanceBudgetPlanSettings) };

			cboBudgetGroupBy.SetEnum<BudgetGroupBy>();

			// Bound straight to the page settings object rather than through a binding source.
			chkLandscape.DataBindings.Add(nameof(CheckBox.Checked), m_layout.PerformanceBudgetPlanSettings.PageSettings, nameof(ts_DataPageSettings.LandScape));
			chkOnlySum.DataBindings.Add(nameof(CheckBox.Checked), m_settingsBindingSource, nameof(PerformanceBudgetPlanSettings.OnlySum));
			chkWithProductionLumpSums.DataBindings.Add(nameof(CheckBox.Checked), m_settingsBindingSource, nameof(PerformanceBudgetPlanSettings.WithProductionLumpSums));
			chkWithProductionCreationLumpSums.DataBindings.Add(nameof(CheckBox.Checked), m_settingsBindingSource, nameof(PerformanceBudgetPlanSettings.WithProductionCreationLumpSums));
			// Creation lump sums can only be toggled while production lump sums are checked; its
			// Checked binding stays active either way.
			chkWithProductionCreationLumpSums.DataBindings.Add(nameof(CheckBox.Enabled), chkWithProductionLumpSums, nameof(CheckBox.Checked));
			chkWithCalculatedGuestFee.DataBindings.Add(nameof(CheckBox.Checked), m_settingsBindingSource, nameof(PerformanceBudgetPlanSettings.WithCalculatedGuestFee));
			cboBudgetGroupBy.DataBindings.Add(nameof(cboBudgetGroupBy.EditValue), m_settingsBindingSource, nameof(PerformanceBudgetPlanSettings.BudgetGroupBy));
			chkWithWorkforces.DataBindings.Add( nameof(chkWithWorkforces.Checked), m_settingsBindingSource, nameof(PerformanceBudgetPlanSettings.WithWorkforces));
			cboWorkforcePlan.DataBindings.Add( nameof(cboWorkforcePlan.EditValue), m_settingsBindingSource, nameof(PerformanceBudgetPlanSettings.WorkforcePlan));
			// The workforce plan picker is enabled only while workforces are included.
			cboWorkforcePlan.DataBindings.Add( nameof(cboWorkforcePlan.Enabled), chkWithWorkforces, nameof(chkWithWorkforces.Checked));

			m_settingsBindingSource.DataSource = m_layout.PerformanceBudgetPlanSettings;
			txtHeader1.DataBindings.Add(nameof(txtHeader1.Text), m_layout, nameof(m_layout.Field1));
		}

		/// <summary>
		/// Fills the picker with the writable workforce plans, shows only their Name column, and
		/// allows an empty selection meaning no plan.
		/// </summary>
		private void InitWorkForcesLookUp( )
		{
			UpdatePlanDataSource();
			cboWorkforcePlan.Properties.DisplayMember = nameof(ts_DataPlanLayout.Name);
			cboWorkforcePlan.Properties.Columns.Add( new DevExpress.XtraEditors.Controls.LookUpColumnInfo( nameof( ts_DataPlanLayout.Name ) ) );
			cboWorkforcePlan.Properties.ShowHeader = false;
			cboWorkforcePlan.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			cboWorkforcePlan.Properties.NullValuePromptShowForEmptyValue = false;
		}

		private void UpdatePlanDataSource( )
		{

			// Only plans whose owner the current user can write are offered; the Cast throws if
			// the collection holds an item of another type.
			var layouts = new ts_DataPlanLayout_C( ts_evt.aktConnection, ts_DataPlanLayout.PlanLayoutType.WorkforceCostCalculation ).Cast<ts_DataWorkforceCostCalculationPlan>().Where( ap => ts_evt.Security.User.CanWritePlan( ap.Owner ) );
			cboWorkforcePlan.Properties.DataSource = layouts.ToList();
		}

		/// <summary>
		/// Builds a fresh list on each call: four fixed keys for values computed from other
		/// columns, followed by the converter's field names and descriptions under default filter
		/// options.
		/// </summary>
		private List<KeyValuePair<string, string>> GetDataSource(object data)
		{
			var defaultSource = new List<KeyValuePair<string, string>>{
				new KeyValuePair<string, string>( "incomeSumFromColumns", Properties.Resources.PerformanceBudgetRapportSettingsDialog_IncomeSumFromColumns_Caption ),
				new KeyValuePair<string, string>( "costsSumFromColumns", Properties.Resources.PerformanceBudgetRapportSettingsDialog_CostsSumFromColumns_Caption ),
				new KeyValuePair<string, string>( "contributionMarginFromColumns", Properties.Resources.PerformanceBudgetRapportSettingsDialog_ContributionMarginFromColumns_Caption ),
				new KeyValuePair<string, string>( "contributionMarginPercentFromColumns", Properties.Resources.PerformanceBudgetRapportSettingsDialog_ContributionMarginPercentFromColumns_Caption ),
			};
			defaultSource.AddRange(new PerformanceBudgetRowConverter(null).GetFieldNamesAndDescriptions(new FieldNameFilterOptions()));
			return defaultSource;
		}

		/// <summary>
		/// Only the first layout entry is read; a column with no entries shows as empty.
		/// </summary>
		private static object GetFieldName(object data)
		{
			var o = (ts_DataPlanColumn)data;
			if (o.Layout.Count > 0)
				return o.Layout[0].ContentPath;
			return "";
		}

		/// <summary>
		/// The first choice creates the layout entry from the string; later choices overwrite the
		/// first entry's path, and a non-string value throws on the cast.
		/// </summary>
		private static void SetFieldName(object data, object value)
		{
			var o = (ts_DataPlanColumn)data;
			if (o.Layout.Count == 0)
				o.Layout.Add((string)value);
			else
				o.Layout[0].ContentPath = (string)value;
		}

		/// <summary>
		/// Returns false without calling the service when no content has been chosen yet; otherwise
		/// returns the service's result.
		/// </summary>
		private bool OpenSettings(object data)
		{
			var col = data as ts_DataPlanColumn;
			if (col == null || col.Layout.Count == 0)
			{
				return false;
			}

			return m_planSettingsService.EditSettings(col.Layout[0], s_converter);
		}

		private object GetSettingsDescription(object data)
		{
			var col = data as ts_DataPlanColumn;
			if (col.Layout.Count == 0)
			{
				return "";
			}
			return m_planSettingsService.GetSettingsDescription(col.Layout[0], s_converter);
		}

		private void ctrlDataClassGrid1_AddingNew(object sender, AddingNewEventArgs e)
		{
			// New grid rows come from the data cache rather than from the grid's default
			// construction.
			var item = ts_evt.DataCache.GetDataNew<ts_DataPlanColumn_C, ts_DataPlanColumn>();
			e.NewObject = item;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}
