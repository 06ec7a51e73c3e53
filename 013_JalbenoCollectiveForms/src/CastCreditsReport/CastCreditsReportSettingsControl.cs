/*
 * Settings panel for the cast credits report, with three stacked editors: a contract type tree, a
 * checked list of cast credit types and a redeemed-state look-up. InitializeComponent builds and
 * positions them, and the Load handler fills them with data. GetSettings reads their current state
 * into a new settings object on each call, turning "nothing chosen" into null.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.FilterControls;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Orchester;
using Jalbeno.Framework.Annotations;
namespace Jalbeno.Collective.Forms.CastCreditsReport
{
	internal class CastCreditsReportSettingsControl : UserControl
	{
		private System.ComponentModel.IContainer components;
		private DispoContractTypeTree dispoContractTypeTree;
		private CheckedComboBoxEdit ccbeCastCreditTypes;
		private LookUpEdit lueRedeemedSettings;

		public CastCreditsReportSettingsControl()
		{
			InitializeComponent();
		}
		public CastCreditsReportSettings GetSettings()
		{
			var _settings = new CastCreditsReportSettings
			{
				ContractTypes = dispoContractTypeTree.SelectedContractTypes,
				CastCreditTypes = GetSelectedCastCreditTypes(),
				IsRedeemed = GetPaidOutSetting()
			};
			return _settings;
		}
		private void CastCreditsReportSettingsControl_Load(object sender, EventArgs e)
		{
			InitializeDispoContractTypeTree();
			InitializeCastCreditTypesComboBox();
			InitializePaidOutSettingsLookUp();
		}
		private void InitializePaidOutSettingsLookUp()
		{
			// Starts on All, which GetPaidOutSetting maps to null.
			this.lueRedeemedSettings.SetEnum(CastCreditsRedeemedSettings.All);
		}
		private void InitializeCastCreditTypesComboBox()
		{
			ccbeCastCreditTypes.MakeNullableFilter();
			// Items come from the cached master data list of cast credit types. The edit value is
			// a list, so several types can be checked at once.
			this.ccbeCastCreditTypes.Properties.DataSource = ts_evt.DataCache
																												.GetMasterDataList<ts_DataCastCreditTypes_C, ts_DataCastCreditTypes>();
			this.ccbeCastCreditTypes.Properties.NullText = Properties.Resources.CastCreditsReportSettingsControl_CastCreditTypesSettings_NullText;
			this.ccbeCastCreditTypes.Properties.EditValueType = DevExpress.XtraEditors.Repository.EditValueTypeCollection.List;
		}
		private void InitializeDispoContractTypeTree()
		{
			dispoContractTypeTree.FillTree(DataClasses.ts_Module.Dispo, null, false, true);
		}
		[CanBeNull]
		private IList<ts_DataCastCreditTypes> GetSelectedCastCreditTypes()
		{
			// An empty selection returns null rather than an empty list; for example, no checked
			// items gives null.
			var _typeList = ccbeCastCreditTypes.Properties.Items
												 .Where(i => i.CheckState == CheckState.Checked)
												 .Select(i => (ts_DataCastCreditTypes)(i.Value)).ToList();
			if (_typeList != null && _typeList.Count > 0)
				return _typeList;
			return null;
		}
		private bool? GetPaidOutSetting()
		{
			if (lueRedeemedSettings.EditValue == null)
				return null;
			// Convert.ToBoolean on an enum uses its numeric value: zero gives false and any other
			// value gives true. Every option except All therefore maps by its number.
			var _orgVal = (CastCreditsRedeemedSettings)lueRedeemedSettings.EditValue;
			if (_orgVal == CastCreditsRedeemedSettings.All)
				return null;
			return Convert.ToBoolean(_orgVal);

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			dispoContractTypeTree = new DispoContractTypeTree();
			ccbeCastCreditTypes = new CheckedComboBoxEdit();
			lueRedeemedSettings = new LookUpEdit();
			((System.ComponentModel.ISupportInitialize)ccbeCastCreditTypes.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)lueRedeemedSettings.Properties).BeginInit();
			SuspendLayout();
			dispoContractTypeTree.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			dispoContractTypeTree.Location = new System.Drawing.Point(3, 3);
			dispoContractTypeTree.Name = "dispoContractTypeTree";
			dispoContractTypeTree.ShowBorder = true;
			dispoContractTypeTree.Size = new System.Drawing.Size(332, 158);
			dispoContractTypeTree.TabIndex = 0;
			ccbeCastCreditTypes.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			ccbeCastCreditTypes.Location = new System.Drawing.Point(3, 167);
			ccbeCastCreditTypes.Name = "ccbeCastCreditTypes";
			ccbeCastCreditTypes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			ccbeCastCreditTypes.Size = new System.Drawing.Size(332, 20);
			ccbeCastCreditTypes.TabIndex = 1;
			lueRedeemedSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lueRedeemedSettings.Location = new System.Drawing.Point(3, 193);
			lueRedeemedSettings.Name = "lueRedeemedSettings";
			lueRedeemedSettings.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			lueRedeemedSettings.Size = new System.Drawing.Size(332, 20);
			lueRedeemedSettings.TabIndex = 2;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(lueRedeemedSettings);
			Controls.Add(ccbeCastCreditTypes);
			Controls.Add(dispoContractTypeTree);
			Name = "CastCreditsReportSettingsControl";
			Size = new System.Drawing.Size(338, 388);
			Load += new EventHandler(CastCreditsReportSettingsControl_Load);
			((System.ComponentModel.ISupportInitialize)ccbeCastCreditTypes.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)lueRedeemedSettings.Properties).EndInit();
			ResumeLayout(false);
		}
	}
}
