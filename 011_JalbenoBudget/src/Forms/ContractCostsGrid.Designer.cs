namespace Jalbeno.Budget.Forms
{
	using Jalbeno.Core;
	using Jalbeno.Core.Forms.Grid;
	using Jalbeno.Core.InversionOfControl;
	using Jalbeno.Core.FieldConverter.Settings;
	using Jalbeno.Core.Settings;
	using Jalbeno.DataClasses;
	using Jalbeno.DataClasses.Budget;
	using Jalbeno.DataClasses.Dispo;
	using Jalbeno.DataClasses.Global;
	using Jalbeno.DataClasses.Perso;
	using Jalbeno.DataClasses.Personal;
	using Jalbeno.DataClasses.Security;
	using Jalbeno.Dispo.Cast;
	using Jalbeno.Framework;
	using Jalbeno.Framework.Forms;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public class ContractCostsGrid : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private readonly IColorService m_colorService;
		private readonly ISettingsService m_settingsService;
		private const string NFormat = "N2";
		private static readonly SettingsInfo ColumnSettingsInfo = new SettingsInfo { Section = "ContractCostsGrid", Key = "ColumnSettings" };
		private ctrlDataClassGrid dg;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		public ContractCostsGrid()
		{
			this.InitializeComponent();
			if (DesignUtilities.InDesignMode)
				{return;}

			this.m_settingsService = Dependency.Resolve<ISettingsService>(null);
			this.m_colorService = Dependency.Resolve<IColorService>(null);
				
			this.InitGrid();
			this.CreateColumns();
		}

		private void InitGrid()
		{
			this.dg.EnableExcelInspiredFilters = true;
			this.dg.ShowConditionalFormattingItem = true;
			this.dg.ShowGroupFooter = true;
			this.dg.ShowFooter = true;
			this.dg.ShowGroupPanel = true;
			this.dg.AlignGroupSummaryInGroupRow = true;
			this.dg.ReadOnly = true;
			this.dg.IsMenuVisible = true;
			this.dg.ShowExportButton = true;
			this.dg.AutoUpdateTotalSummary = true;
			this.dg.ExtendLastColumn = false;
		}

		private void CreateColumns()
		{
			this.dg.Columns.Add(new GridColumn("Contract.Person.LastName", Properties.Resources.ContractCostsGrid_CreateColumns_Name, typeof(string)){Width = 100});
			this.dg.Columns.Add(new GridColumn("Contract.Person.FirstName", Properties.Resources.ContractCostsGrid_CreateColumns_Firstname, typeof(string)){Width = 100});
			this.dg.Columns.Add(new GridColumn("Contract.Person.Fullname", Properties.Resources.ContractCostsGrid_CreateColumns_Fullname, typeof(string)){Width = 100, Visible = false});
			this.dg.Columns.Add(new GridColumn("Contract.EffectiveCostCenter", Properties.Resources.ContractCostsGrid_CreateColumns_CostCenter, typeof(ts_DataCostCenter)){Width = 80, Format = "n"});
			this.dg.Columns.Add(new GridColumn("Contract.OwnerGroup", Properties.Resources.ContractCostsGrid_CreateColumns_ModulGroup, typeof(ts_DataOwnerGroup)){Width = 80, Visible = false});
			this.dg.Columns.Add(new GridColumn("Contract.ContractType", Properties.Resources.ContractCostsGrid_CreateColumns_ContractType, typeof(ts_DataContractType)){Width = 80, Visible = false});

			
			this.dg.Columns.Add(new EnumGridColumn<ts_Module>("Contract.OwnerGroup.Modul", Properties.Resources.ContractCostsGrid_CreateColumns_Modul, 50, false){Visible = false});
			this.dg.Columns.Add(new EnumGridColumn<ts_DataContractType.ts_ContractTypesCategory>("Contract.ContractType.ContractTypesCategory", Properties.Resources.ContractCostsGrid_CreateColumns_ContractTypesCategory, 80, false){Visible = false});
			this.dg.Columns.Add(new GridColumn("Role.Production", Properties.Resources.ContractCostsGrid_CreateColumns_Production, typeof(ts_DataProduction)){Width = 150, FontStyleAndColor = SetTitleStyle});
			this.dg.Columns.Add(new GridColumn("Role.Production.Genre", Properties.Resources.ContractCostsGrid_CreateColumns_Genre, typeof(ts_DataGenre)){Width = 80, Visible = false, FontStyleAndColor = SetGenreStyle});
			this.dg.Columns.Add(new GridColumn("CostUnit", Properties.Resources.ContractCostsGrid_CreateColumns_CostUnit, typeof(ts_DataCostUnit)){Width = 80, Format = "n"});
			this.dg.Columns.Add(new GridColumn("Role", Properties.Resources.ContractCostsGrid_CreateColumns_Role, typeof(ts_DataRole)){Width = 150});
			this.dg.Columns.Add(new GridColumn("Date", Properties.Resources.ContractCostsGrid_CreateColumns_Date, typeof(DateTime)) { Format = "d", Width = 90 });
			this.dg.Columns.Add(new GridColumn("Activity.Start", Properties.Resources.ContractCostsGrid_CreateColumns_Start, typeof(DateTime)) { Format = "t", Width = 50 });
			this.dg.Columns.Add(new GridColumn("Activity.Stage", Properties.Resources.ContractCostsGrid_CreateColumns_Stage, typeof(ts_DataLocation)){Width = 100, Visible = false});
			this.dg.Columns.Add(new GridColumn("Activity.ActivityType", Properties.Resources.ContractCostsGrid_CreateColumns_ActivityCategory, typeof(ts_DataActivityType)){Width = 180, Format = "s", Visible = false, FontStyleAndColor = SetActivityTypeStyle});
			this.dg.Columns.Add(new GridColumn("Activity", Properties.Resources.ContractCostsGrid_CreateColumns_Activity, typeof(ts_DataActivity)){Width = 180, Visible = false});
			this.dg.Columns.Add(new GridColumn("Account", Properties.Resources.ContractCostsGrid_CreateColumns_Account, typeof(ts_DataTimeAccount)){Width = 80});
			this.dg.Columns.Add(new GridColumn("Fee", Properties.Resources.ContractCostsGrid_CreateColumns_Value, typeof(double)) { Format = NFormat, Width = 80, ShowSummary = true});
			this.dg.Columns.Add(new GridColumn("AgencyCosts", Properties.Resources.ContractCostsGrid_CreateColumns_Agency, typeof(double)) { Format = NFormat, Width = 80, ShowSummary = true});
			this.dg.Columns.Add(new GridColumn("SalesTaxValue", Properties.Resources.ContractCostsGrid_CreateColumns_SalesTax, typeof(double)) { Format = NFormat, Width = 80, ShowSummary = true});
			this.dg.Columns.Add(new GridColumn("AgencySalesTaxValue", Properties.Resources.ContractCostsGrid_CreateColumns_AgencySalesTax, typeof(double)) { Format = NFormat, ShowSummary = true});
			this.dg.Columns.Add(new GridColumn("SocialCosts", Properties.Resources.ContractCostsGrid_CreateColumns_SocialCosts, typeof(double)) { Format = NFormat, Width = 80, ShowSummary = true});
			this.dg.Columns.Add(new GridColumn("#Sum#", Properties.Resources.ContractCostsGrid_CreateColumns_Sum, typeof(double), "[Fee] + [AgencyCosts] + [SalesTaxValue] + [AgencySalesTaxValue] + [SocialCosts]") { Format = NFormat, Width = 100, ShowSummary = true});

			var lstSettings = this.m_settingsService.GetUserSetting<List<FlexGridColumnSettings>>(ColumnSettingsInfo, false);
			this.dg.ApplyColumnSettings(lstSettings);
		}

		private FontStyleAndColor? SetGenreStyle(object o)
		{
			var activity = ((IFeeItem)o).Activity;
			if (activity == null)
			{
				return null;
			}
			return new FontStyleAndColor { Colors = activity.Production.Genre.Colors };
		}

		private FontStyleAndColor? SetActivityTypeStyle(object o)
		{
			var activity = ((IFeeItem)o).Activity;
			if (activity == null)
			{
				return null;
			}

			return new FontStyleAndColor {Colors = activity.Colors, FontStyle = AppointmentService.GetFontStyleFromStatus(activity.AppStatus, false) };
		}

		private FontStyleAndColor? SetTitleStyle(object o)
		{
			var activity = ((IFeeItem)o).Activity;
			if (activity == null)
			{
				return null;
			}

			return new FontStyleAndColor {Colors = activity.ColorsTitle, FontStyle = AppointmentService.GetFontStyleFromStatus(activity.AppStatus, false)};
		}

		public void SaveSettings()
		{
			var lstSettings = this.dg.GetColumnSettings();
			this.m_settingsService.SetUserSetting(ColumnSettingsInfo, lstSettings);
		}

		public void LoadData(ActivityFilter activityFilter)
		{
			var manager = this.GetManager(activityFilter);
			IList<FeeCastItems> castFees = manager.GetCastFees();
			var newItems = this.GetFeeItems(castFees, manager).ToList();

			this.dg.DataSource = newItems;
		}

		private IEnumerable<IFeeItem> GetFeeItems(IEnumerable<FeeCastItems> castFees, CastFeeManager manager)
		{
			var result = castFees.Select(n => (IFeeItem)n).Union(manager.GetProductionFees()).Union(manager.GetMonthlyFees(true));
			return result;
		}

		private CastFeeManager GetManager(ActivityFilter activityFilter)
		{
			var guh = ts_evt.Security.User.UserGroups
				.Where(n => (n.PermissionArea == ts_DataPermission.ts_PermissionArea.Schedule && n.OwnerGroup.Modul == ts_Module.Schedule) || 
				            (n.OwnerGroup.Modul== ts_Module.Contracts && ((ContractDataPermissions)n.OptionsFlag).HasFlag(ContractDataPermissions.Costs)))
				.Select(n => n.OwnerGroup);
			var csm = new CastFeeManager(activityFilter.Period, guh)
			          	{
			          		AddCalculationIRehearsalItems = true,
			          		ProductionsFilter = activityFilter.Productions,
			          		GenreFilter = activityFilter.Genre,
			          		LoadCompleteCast = false,
			          		AddCalculationItems = true,
			          		MaturityCostTypeFilter = null,
			          	};
			return csm;
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dg = new ctrlDataClassGrid();
			((System.ComponentModel.ISupportInitialize)(this.dg)).BeginInit();
			this.SuspendLayout();
			// 
			// dg
			// 
			this.dg.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dg.Location = new System.Drawing.Point(0, 0);
			this.dg.Name = "dg";
			this.dg.Size = new System.Drawing.Size(548, 474);
			this.dg.TabIndex = 6;
			this.dg.TopRowIndex = 0;
			// 
			// ContractCostsGrid
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dg);
			this.Name = "ContractCostsGrid";
			this.Size = new System.Drawing.Size(548, 474);
			((System.ComponentModel.ISupportInitialize)(this.dg)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
