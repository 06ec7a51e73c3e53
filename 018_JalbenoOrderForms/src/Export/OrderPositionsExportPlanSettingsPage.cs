/*
 * A WinForms settings page for an order positions export plan. Two status lookups bind the
 * OldOrderStatus and NewOrderStatus settings to order approval statuses. A grid edits
 * supplementary data settings: order type, plus cash fund owner and supplier fields chosen from
 * person additional data types. The status lookups go through a BindingSource like the file pages.
 * The grid instead works on a List copied from the plan when Plan is set, and that list is written
 * back as an array only in EndPageEdit.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Jalbeno.Core;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.Core.Forms.Plan;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Dispo.Forms;
using Jalbeno.Framework.Forms.Extensions;
using Jalbeno.Order.Forms.Properties;

namespace Jalbeno.Order.Forms.Export
{
	public class OrderPositionsExportPlanSettingsPage : UserControl, IPlanSettingsPage
	{
		private BindingSource m_bindingSource;
        private ts_DataOrderPositionsExportPlan m_plan;
		private List<OrderSupplementaryDataSetting> m_supplementaryDataSettings;

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.LookUpEdit cboOrderStatus;
		private DevExpress.XtraEditors.LookUpEdit cboNewOrderStatus;
		private System.Windows.Forms.Label lblAfterExportstatus;
		private System.Windows.Forms.Label lblExportstatus;
		private System.Windows.Forms.Label lblSupplementaryData;
		private Jalbeno.Core.Forms.Grid.ctrlDataClassGrid fgSupplementaryData;

		public OrderPositionsExportPlanSettingsPage()
		{
			InitializeComponent();

			if (DesignUtilities.InDesignMode)
				return;

			InitializeDataBindings();
		}

		private void InitializeDataBindings()
		{
			// Typed source so the status bindings exist before any plan; Plan later swaps in the
			// real settings object.
			m_bindingSource = new BindingSource { DataSource = typeof(OrderExportPlanSettings) };

			// Both lists come from the basic data cache, so the lookups show what the cache holds
			// when the page is built.
			var personDataTypes = ts_evt.BasicCache.GetData_C<ts_DataPersonAdditionalDataType_C>(ts_BasicData.PersonAdditionalDataType);
			var orderStatus = ts_evt.BasicCache.GetData_C<ts_DataOrderApprovalStatus_C>(ts_BasicData.OrderApprovalStatus);

			// Shared by both lookup grid columns: they list person additional data types and store
			// the chosen type's Name string, with no empty choice.
			var lookupConfiguration = new GridColumnLookupConfiguration
			{
				AllowNull = false,
				ColumnNames = "Name",
				DataSource = personDataTypes,
				DisplayMember = "Name",
				ValueMember = "Name"
			};

			// Old and new status use the same approval status list shown by Name; each editor is
			// bound to its own settings property.
			cboOrderStatus.SetData("Name", orderStatus);
			cboOrderStatus.Bind<LookUpEdit, OrderExportPlanSettings>(c => c.EditValue, m_bindingSource, p => p.OldOrderStatus);
			cboOrderStatus.SelectFirstItem();

			cboNewOrderStatus.SetData("Name", orderStatus);
			cboNewOrderStatus.Bind<LookUpEdit, OrderExportPlanSettings>(c => c.EditValue, m_bindingSource, p => p.NewOrderStatus);
			cboNewOrderStatus.SelectFirstItem();

			// The grid edits m_supplementaryDataSettings; its rows reach the plan only through
			// EndPageEdit.
			fgSupplementaryData.EnableSmartSave = false;
			fgSupplementaryData.AllowAddNew = true;

			fgSupplementaryData.Columns.Add(new EnumGridColumn<OrderType>("OrderType", Resources.OrderExportPlanSettingsPage_InitializeDataBindings_OderType_Caption, 100));
			fgSupplementaryData.Columns.Add(new LookupGridColumn("OrderCashFundOwnerSupplementaryDataField", Resources.OrderExportPlanSettingsPage_InitializeDataBindings_CashFundOwner_Caption, typeof(string), 100, lookupConfiguration));
			fgSupplementaryData.Columns.Add(new LookupGridColumn("OrderSupplierSupplementaryDataField", Resources.OrderExportPlanSettingsPage_InitializeDataBindings_Supplier_Caption, typeof(string), 100, lookupConfiguration));
		}

		#region IPlanSettingsPage interface

		public ts_DataPlanLayout Plan
		{
			get
			{
				return m_plan;
			}

			set
			{
			    m_plan = value as ts_DataOrderPositionsExportPlan;

				if (m_plan != null)
				{
					m_bindingSource.DataSource = m_plan.PlanSettings;
                    // A copy in a List lets the grid add and delete rows without touching the
                    // plan's array; a null array starts an empty list.
                    m_supplementaryDataSettings = m_plan.PlanSettings.SupplementaryDataSettings != null
														? m_plan.PlanSettings.SupplementaryDataSettings.ToList()
														: new List<OrderSupplementaryDataSetting>();
					fgSupplementaryData.DataSource = m_supplementaryDataSettings;
				}
			}
		}

		public string Caption
		{
			get { return Resources.OrderExportPlanSettingsPage_Caption; }
		}

		public int Sort
		{
			// Sort key 250, lower than the 300 used by both file settings pages.
			get { return 250; }
		}

		public string NameIdentifier
		{
			get { return "OrderPositionsExportPlanSettingsPage"; }
		}

		public bool EndPageEdit()
		{
            if (m_plan == null)
                return true;

            // Replaces the plan's array with the edited rows, for example three grid rows give a
            // three-element array; without a plan there is nothing to write.
            m_plan.PlanSettings.SupplementaryDataSettings = m_supplementaryDataSettings.ToArray();			
			return true;
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderExportPlanSettingsPage));
			this.cboOrderStatus = new DevExpress.XtraEditors.LookUpEdit();
			this.cboNewOrderStatus = new DevExpress.XtraEditors.LookUpEdit();
			this.lblAfterExportstatus = new System.Windows.Forms.Label();
			this.lblExportstatus = new System.Windows.Forms.Label();
			this.lblSupplementaryData = new System.Windows.Forms.Label();
			this.fgSupplementaryData = new Jalbeno.Core.Forms.Grid.ctrlDataClassGrid();
			((System.ComponentModel.ISupportInitialize)(this.cboOrderStatus.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboNewOrderStatus.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fgSupplementaryData)).BeginInit();
			this.SuspendLayout();
			// 
			// cboOrderStatus
			// 
			resources.ApplyResources(this.cboOrderStatus, "cboOrderStatus");
			this.cboOrderStatus.Name = "cboOrderStatus";
			this.cboOrderStatus.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboOrderStatus.Properties.Buttons"))))});
			// 
			// cboNewOrderStatus
			// 
			resources.ApplyResources(this.cboNewOrderStatus, "cboNewOrderStatus");
			this.cboNewOrderStatus.Name = "cboNewOrderStatus";
			this.cboNewOrderStatus.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboNewOrderStatus.Properties.Buttons"))))});
			// 
			// lblAfterExportstatus
			// 
			resources.ApplyResources(this.lblAfterExportstatus, "lblAfterExportstatus");
			this.lblAfterExportstatus.Name = "lblAfterExportstatus";
			// 
			// lblExportstatus
			// 
			resources.ApplyResources(this.lblExportstatus, "lblExportstatus");
			this.lblExportstatus.Name = "lblExportstatus";
			// 
			// lblSupplementaryData
			// 
			resources.ApplyResources(this.lblSupplementaryData, "lblSupplementaryData");
			this.lblSupplementaryData.Name = "lblSupplementaryData";
			// 
			// fgSupplementaryData
			// 
			this.fgSupplementaryData.AllowDelete = true;
			resources.ApplyResources(this.fgSupplementaryData, "fgSupplementaryData");
			this.fgSupplementaryData.ExtendLastColumn = false;
			this.fgSupplementaryData.Name = "fgSupplementaryData";
			// 
			// OrderExportPlanSettingsPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.fgSupplementaryData);
			this.Controls.Add(this.lblSupplementaryData);
			this.Controls.Add(this.cboOrderStatus);
			this.Controls.Add(this.cboNewOrderStatus);
			this.Controls.Add(this.lblAfterExportstatus);
			this.Controls.Add(this.lblExportstatus);
			this.MinimumSize = new System.Drawing.Size(309, 218);
			this.Name = "OrderExportPlanSettingsPage";
			((System.ComponentModel.ISupportInitialize)(this.cboOrderStatus.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboNewOrderStatus.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fgSupplementaryData)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
