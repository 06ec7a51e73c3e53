using System.ComponentModel;
using System.Windows.Forms;

namespace Jalbeno.Order.Forms.Export
{
	partial class OrderExportPlanSettingsPage
	{
		private IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode muss nicht mit dem Code-Editor geändert werden.
		/// </summary>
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

		#endregion

        private DevExpress.XtraEditors.LookUpEdit cboOrderStatus;
        private DevExpress.XtraEditors.LookUpEdit cboNewOrderStatus;
        private Label lblAfterExportstatus;
        private Label lblExportstatus;
        private Label lblSupplementaryData;
        private Jalbeno.Core.Forms.Grid.ctrlDataClassGrid fgSupplementaryData;
	}
}
