/*
 * Lets the user pick an order export profile from a lookup, manage profiles through the lookup's
 * buttons, and run the chosen profile. The profile list is read from the active connection,
 * limited to order and order-group export layouts, and rebuilt after a profile is created or
 * deleted. The lookup's EditValue, read through Definition, holds the selected profile that every
 * action works on. Creating a profile saves a new layout from a resolved dialog, reloads the list,
 * selects the new entry and opens its settings. Running resolves a provider for the selected
 * profile and reports failure or success through the message service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Jalbeno.Core;
using Jalbeno.Core.Export;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Export;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Dispo.Forms.ExportPlan;
using Jalbeno.Framework.Data;
using Jalbeno.Framework.Forms.Extensions;
using Jalbeno.Order.Export;
using Jalbeno.Order.Forms.Properties;

namespace Jalbeno.Order.Forms.Export
{
	public partial class OrderExportDialog : Form
	{
		#region Members

		private readonly IMessageService m_messageService;
		private readonly IOrderExportManager m_orderExportManager;

		private DevExpress.XtraEditors.LookUpEdit cboDefinitions;

		private DevExpress.XtraEditors.Controls.EditorButton m_editButton;
		private DevExpress.XtraEditors.Controls.EditorButton m_deleteButton;

		/// <summary>
		/// Current profile collection; UpdatePlanDal replaces it with a new instance and rebinds
		/// the lookup to it.
		/// </summary>
		private ts_DataPlanLayout_C m_planDal;
		private DevExpress.XtraEditors.LabelControl lblProfile;
		private DevExpress.XtraEditors.SimpleButton btnClose;
		private DevExpress.XtraEditors.SimpleButton btnRun;

		#endregion

		#region Init

		public OrderExportDialog( IMessageService messageService, IOrderExportManager orderExportManager )
		{
			m_messageService = messageService;
			m_orderExportManager = orderExportManager;
			InitializeComponent();

			// In the designer the dialog stops after building its controls and loads no data.
			if ( DesignUtilities.InDesignMode )
				return;

			InitializeLookup();
			UpdatePlanDal();
		}

		private void InitializeLookup()
		{
			// m_planDal is still null here; UpdatePlanDal, called next by the constructor,
			// supplies the real DataSource.
			cboDefinitions.SetData( "Name", m_planDal );
			cboDefinitions.Properties.Columns.Add( new LookUpColumnInfo( "Note" ) );

			m_editButton = EditorButtonTools.CreateNewButton( ButtonKind.Edit );
			m_deleteButton = EditorButtonTools.CreateNewButton( ButtonKind.Delete );
			cboDefinitions.Properties.Buttons.Add( m_editButton );
			cboDefinitions.Properties.Buttons.Add( EditorButtonTools.CreateNewButton( ButtonKind.New ) );
			cboDefinitions.Properties.Buttons.Add( m_deleteButton );
		}
		#endregion

		#region OnClick

		private void cboDefinitions_ButtonClick( object sender, ButtonPressedEventArgs e )
		{
			// Only buttons carrying a ButtonKind in Tag are handled, so the designer's dropdown
			// button, which has no Tag set, is ignored.
			if ( !( e.Button.Tag is ButtonKind ) )
				return;

			switch ( (ButtonKind) e.Button.Tag )
			{
				case ButtonKind.Delete:
					// Delete and Edit need a selected profile; New works with or without one.
					if ( Definition != null )
						DeleteCurrentPlan();
					break;
				case ButtonKind.New:
					CreateNewPlan();
					break;
				case ButtonKind.Edit:
					if ( Definition != null )
						EditCurrentPlan();
					break;
			}
		}

		private void EditCurrentPlan()
		{
			ExportPlanSettingsDialog.ShowExportPlanSettingsDialog( Definition );
		}

		#endregion

		#region Methods

		private void UpdatePlanDal()
		{
			m_planDal = new ts_DataPlanLayout_C( ts_evt.aktConnection, new List<ts_DataPlanLayout.PlanLayoutType>
			                                                           	{
			                                                           		ts_DataPlanLayout.PlanLayoutType.Export_Order,
			                                                           		ts_DataPlanLayout.PlanLayoutType.Export_OrderGroup
			                                                           	} );
			cboDefinitions.Properties.DataSource = m_planDal;
		}

		private void CreateNewPlan()
		{
			using ( CreateExportProfileDialog dlg = Dependency.Resolve<CreateExportProfileDialog>() )
			{
				dlg.DialogController = Dependency.Resolve<CreateOrderExportProfileDialogController>();

				if ( dlg.ShowDialog() != DialogResult.OK )
					return;

				// The cast throws InvalidCastException if the chosen provider does not implement
				// IOrderExportProvider.
				IOrderExportProvider provider = (IOrderExportProvider) dlg.Provider;

				ts_DataPlanLayout def = m_planDal.GetNew( provider.PlanType );
				def.Name = dlg.ProfileName;
				def.Owner = dlg.OwnerGroup;
				def.Save();

				UpdatePlanDal();

				// The reloaded list is a new collection, so the saved profile is found in it by
				// PlanLayoutId, which makes the selection an item of the current data source.
				cboDefinitions.EditValue = m_planDal.FirstOrDefault( p => p.PlanLayoutId == def.PlanLayoutId );

				EditCurrentPlan();
			}
		}

		private void DeleteCurrentPlan()
		{
			if ( Definition == null )
				return;

			// The question shows the profile's name; declining leaves the profile and list
			// untouched.
			if ( !m_messageService.AskConfirmationQuestion(
				string.Format( Resources.OrderExportDialog_DeleteCurrentPlan_DeleteQuestion, Definition.Name ),
				Resources.OrderExportDialog_DeleteCurrentPlan_Delete
				) )
				return;

			Definition.Delete();
			UpdatePlanDal();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Selected profile, or null when nothing is selected or EditValue is not a
		/// ts_DataPlanLayout.
		/// </summary>
		private ts_DataPlanLayout Definition
		{
			get
			{
				return cboDefinitions.EditValue as ts_DataPlanLayout;
			}
			set
			{
				cboDefinitions.EditValue = value;
			}
		}

		#endregion

		private void btnStartExport_Click( object sender, EventArgs e )
		{
			if ( Definition == null )
				return;

			IOrderExportProvider provider = m_orderExportManager.GetProvider( Definition );

			// A profile with no matching provider is reported as an error and no export is
			// attempted.
			if ( provider == null )
			{
				m_messageService.ShowError( Resources.OrderExportDialog_ProviderNotFoundError );
				return;
			}

			string error;
			// RunExport signals failure through its return value and passes the message to show in
			// error.
			if ( !provider.RunExport( Definition, out error ) )
			{
				m_messageService.ShowError( error );
				return;
			}

			m_messageService.ShowInformation( Resources.OrderExportDialog_ExportCompleted );
		}

		private void btnClose_Click( object sender, EventArgs e )
		{
			Close();
		}
	}
}
