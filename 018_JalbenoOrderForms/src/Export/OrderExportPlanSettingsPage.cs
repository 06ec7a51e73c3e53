/*
 * Settings page for an order export plan, with two status lookups and a grid of supplementary data
 * settings per order type. The lookups are bound through a binding source to the old and new order
 * status of the plan's settings. Assigning Plan accepts only a ts_DataOrderExportPlan, points the
 * binding source at its PlanSettings and copies its supplementary settings into a working list
 * shown by the grid. Grid edits stay in that list until EndPageEdit writes it back as an array, so
 * changes made in the grid are kept only if EndPageEdit runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Dispo.Forms;
using Jalbeno.Framework.Forms.Extensions;
using Jalbeno.Order.Forms.Properties;

namespace Jalbeno.Order.Forms.Export
{
	public partial class OrderExportPlanSettingsPage : UserControl, IPlanSettingsPage
	{
		private BindingSource m_bindingSource;
		private ts_DataOrderExportPlan m_plan;
		private List<OrderSupplementaryDataSetting> m_supplementaryDataSettings;

		public OrderExportPlanSettingsPage()
		{
			InitializeComponent();

			if ( DesignUtilities.InDesignMode )
				return;

			InitializeDataBindings();
		}

		private void InitializeDataBindings()
		{
			// Starting with the settings type lets the bindings below be created before any plan
			// exists; the Plan setter replaces it with the real settings object.
			m_bindingSource = new BindingSource { DataSource = typeof( OrderExportPlanSettings ) };

			ts_DataPersonAdditionalDataType_C addData = ts_evt.BasicCache.GetData_C<ts_DataPersonAdditionalDataType_C>( ts_BasicData.CashFundOwnerFields );
			ts_DataOrderApprovalStatus_C ordStatusDal = ts_evt.BasicCache.GetData_C<ts_DataOrderApprovalStatus_C>(ts_BasicData.OrderStatus);
			// Both supplementary field columns share this configuration, which offers the names of
			// the cash fund owner additional data types, stores the chosen name and allows no
			// empty value.
			GridColumnLookupConfiguration lookupConfiguration = new GridColumnLookupConfiguration
			                                                    	{
			                                                    		AllowNull = false,
			                                                    		ColumnNames = "Name",
			                                                    		DataSource = addData,
			                                                    		DisplayMember = "Name",
			                                                    		ValueMember = "Name"
			                                                    	};

			cboOrderStatus.SetData( "Name", ordStatusDal );
			cboOrderStatus.Bind( c => c.EditValue, m_bindingSource, p => p.OldOrderStatus );
			cboOrderStatus.SelectFirstItem();

			cboNewOrderStatus.SetData( "Name", ordStatusDal );
			cboNewOrderStatus.Bind( c => c.EditValue, m_bindingSource, p => p.NewOrderStatus );
			cboNewOrderStatus.SelectFirstItem();

			fgSupplementaryData.EnableSmartSave = false;
			fgSupplementaryData.AllowAddNew = true;

			fgSupplementaryData.Columns.Add( new EnumGridColumn<OrderType>( "OrderType", Resources.OrderExportPlanSettingsPage_InitializeDataBindings_OderType_Caption, 100 ) );
			fgSupplementaryData.Columns.Add( new LookupGridColumn( "OrderCashFundOwnerSupplementaryDataField", Resources.OrderExportPlanSettingsPage_InitializeDataBindings_CashFundOwner_Caption, typeof( string ), 100, lookupConfiguration ) );
			fgSupplementaryData.Columns.Add( new LookupGridColumn( "OrderSupplierSupplementaryDataField", Resources.OrderExportPlanSettingsPage_InitializeDataBindings_Supplier_Caption, typeof( string ), 100, lookupConfiguration ) );
		}

		#region IPlanSettingsPage-Members

		public ts_DataPlanLayout Plan
		{
			get
			{
				return m_plan;
			}
			set
			{
				// Any other layout type, or null, sets m_plan to null and returns, leaving the
				// bindings and grid showing whatever they had before.
				m_plan = value as ts_DataOrderExportPlan;

				if ( m_plan == null )
					return;

				m_bindingSource.DataSource = m_plan.PlanSettings;

				// The grid edits a copy, so the plan's array changes only in EndPageEdit; a null
				// array becomes an empty list that new rows can be added to.
				m_supplementaryDataSettings =
					m_plan.PlanSettings.SupplementaryDataSettings == null ?
					new List<OrderSupplementaryDataSetting>() :
					m_plan.PlanSettings.SupplementaryDataSettings.ToList();

				fgSupplementaryData.DataSource = m_supplementaryDataSettings;
			}
		}

		public string Caption
		{
			get { return Resources.OrderExportPlanSettingsPage_Caption; }
		}

		public int Sort
		{
			get { return 250; }
		}

		public string NameIdentifier
		{
			get { return "OrderExportPlanSettingsPage"; }
		}

		public bool EndPageEdit()
		{
			// Without an order export plan there is nothing to write back, and the page still
			// reports success.
			if ( m_plan == null )
				return true;

			// The whole array is replaced with the edited list, including added and deleted rows;
			// this method never reports failure.
			m_plan.PlanSettings.SupplementaryDataSettings = m_supplementaryDataSettings.ToArray();

			return true;
		}

		#endregion
	}
}
