namespace Jalbeno.Budget.PerformanceBudgetRapport
{
	partial class PerformanceBudgetRapportSettingsDialog
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PerformanceBudgetRapportSettingsDialog));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.chkWithCalculatedGuestFee = new System.Windows.Forms.CheckBox();
			this.chkWithProductionLumpSums = new System.Windows.Forms.CheckBox();
			this.chkOnlySum = new System.Windows.Forms.CheckBox();
			this.cboBudgetGroupBy = new DevExpress.XtraEditors.LookUpEdit();
			this.lblBudgetGroupBy = new System.Windows.Forms.Label();
			this.txtHeader1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.chkLandscape = new System.Windows.Forms.CheckBox();
			this.chkWithProductionCreationLumpSums = new System.Windows.Forms.CheckBox();
			this.ctrlGeneralPlanSettings1 = new Jalbeno.Dispo.Forms.Plan.ctrlGeneralPlanSettings();
			this.ctrlDataClassGrid1 = new Jalbeno.Core.Forms.Grid.ctrlDataClassGrid();
			this.chkWithWorkforces = new System.Windows.Forms.CheckBox();
			this.cboWorkforcePlan = new Jalbeno.Core.Forms.LookUpEditWithToolStrip();
			((System.ComponentModel.ISupportInitialize)(this.cboBudgetGroupBy.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ctrlDataClassGrid1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboWorkforcePlan.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// chkWithCalculatedGuestFee
			// 
			resources.ApplyResources(this.chkWithCalculatedGuestFee, "chkWithCalculatedGuestFee");
			this.chkWithCalculatedGuestFee.Name = "chkWithCalculatedGuestFee";
			this.chkWithCalculatedGuestFee.UseVisualStyleBackColor = true;
			// 
			// chkWithProductionLumpSums
			// 
			resources.ApplyResources(this.chkWithProductionLumpSums, "chkWithProductionLumpSums");
			this.chkWithProductionLumpSums.Name = "chkWithProductionLumpSums";
			this.chkWithProductionLumpSums.UseVisualStyleBackColor = true;
			// 
			// chkOnlySum
			// 
			resources.ApplyResources(this.chkOnlySum, "chkOnlySum");
			this.chkOnlySum.Name = "chkOnlySum";
			this.chkOnlySum.UseVisualStyleBackColor = true;
			// 
			// cboBudgetGroupBy
			// 
			resources.ApplyResources(this.cboBudgetGroupBy, "cboBudgetGroupBy");
			this.cboBudgetGroupBy.Name = "cboBudgetGroupBy";
			this.cboBudgetGroupBy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboBudgetGroupBy.Properties.Buttons"))))});
			// 
			// lblBudgetGroupBy
			// 
			resources.ApplyResources(this.lblBudgetGroupBy, "lblBudgetGroupBy");
			this.lblBudgetGroupBy.Name = "lblBudgetGroupBy";
			// 
			// txtHeader1
			// 
			resources.ApplyResources(this.txtHeader1, "txtHeader1");
			this.txtHeader1.Name = "txtHeader1";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// chkLandscape
			// 
			resources.ApplyResources(this.chkLandscape, "chkLandscape");
			this.chkLandscape.Name = "chkLandscape";
			this.chkLandscape.UseVisualStyleBackColor = true;
			// 
			// chkWithProductionCreationLumpSums
			// 
			resources.ApplyResources(this.chkWithProductionCreationLumpSums, "chkWithProductionCreationLumpSums");
			this.chkWithProductionCreationLumpSums.Name = "chkWithProductionCreationLumpSums";
			this.chkWithProductionCreationLumpSums.UseVisualStyleBackColor = true;
			// 
			// ctrlGeneralPlanSettings1
			// 
			resources.ApplyResources(this.ctrlGeneralPlanSettings1, "ctrlGeneralPlanSettings1");
			this.ctrlGeneralPlanSettings1.BindingSource = null;
			this.ctrlGeneralPlanSettings1.Name = "ctrlGeneralPlanSettings1";
			// 
			// ctrlDataClassGrid1
			// 
			resources.ApplyResources(this.ctrlDataClassGrid1, "ctrlDataClassGrid1");
			this.ctrlDataClassGrid1.Name = "ctrlDataClassGrid1";
			this.ctrlDataClassGrid1.TopRowIndex = 0;
			this.ctrlDataClassGrid1.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.ctrlDataClassGrid1_AddingNew);
			// 
			// chkWithWorkforces
			// 
			resources.ApplyResources(this.chkWithWorkforces, "chkWithWorkforces");
			this.chkWithWorkforces.Name = "chkWithWorkforces";
			this.chkWithWorkforces.UseVisualStyleBackColor = true;
			// 
			// cboWorkforcePlan
			// 
			resources.ApplyResources(this.cboWorkforcePlan, "cboWorkforcePlan");
			this.cboWorkforcePlan.Name = "cboWorkforcePlan";
			this.cboWorkforcePlan.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboWorkforcePlan.Properties.Buttons"))))});
			// 
			// PerformanceBudgetRapportSettingsDialog
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.cboWorkforcePlan);
			this.Controls.Add(this.chkWithWorkforces);
			this.Controls.Add(this.chkWithProductionCreationLumpSums);
			this.Controls.Add(this.chkLandscape);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtHeader1);
			this.Controls.Add(this.lblBudgetGroupBy);
			this.Controls.Add(this.cboBudgetGroupBy);
			this.Controls.Add(this.chkWithCalculatedGuestFee);
			this.Controls.Add(this.chkWithProductionLumpSums);
			this.Controls.Add(this.chkOnlySum);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.ctrlGeneralPlanSettings1);
			this.Controls.Add(this.ctrlDataClassGrid1);
			this.MinimizeBox = false;
			this.Name = "PerformanceBudgetRapportSettingsDialog";
			((System.ComponentModel.ISupportInitialize)(this.cboBudgetGroupBy.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ctrlDataClassGrid1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboWorkforcePlan.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private Jalbeno.Core.Forms.Grid.ctrlDataClassGrid ctrlDataClassGrid1;
		private Jalbeno.Dispo.Forms.Plan.ctrlGeneralPlanSettings ctrlGeneralPlanSettings1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.CheckBox chkWithCalculatedGuestFee;
		private System.Windows.Forms.CheckBox chkWithProductionLumpSums;
		private System.Windows.Forms.CheckBox chkOnlySum;
		private DevExpress.XtraEditors.LookUpEdit cboBudgetGroupBy;
		private System.Windows.Forms.Label lblBudgetGroupBy;
		private System.Windows.Forms.TextBox txtHeader1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox chkLandscape;
		private System.Windows.Forms.CheckBox chkWithProductionCreationLumpSums;
		private System.Windows.Forms.CheckBox chkWithWorkforces;
        private Core.Forms.LookUpEditWithToolStrip cboWorkforcePlan;
    }
}
