using System.ComponentModel;
using System.Windows.Forms;

namespace Jalbeno.Order.Forms.Export
{
	partial class OrderExportDialog
	{
		private IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methone muss nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderExportDialog));
			this.cboDefinitions = new DevExpress.XtraEditors.LookUpEdit();
			this.lblProfile = new DevExpress.XtraEditors.LabelControl();
			this.btnClose = new DevExpress.XtraEditors.SimpleButton();
			this.btnRun = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.cboDefinitions.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// cboDefinitions
			// 
			resources.ApplyResources(this.cboDefinitions, "cboDefinitions");
			this.cboDefinitions.Name = "cboDefinitions";
			this.cboDefinitions.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboDefinitions.Properties.Buttons"))))});
			this.cboDefinitions.Properties.NullText = resources.GetString("cboDefinitions.Properties.NullText");
			this.cboDefinitions.Properties.NullValuePrompt = resources.GetString("cboDefinitions.Properties.NullValuePrompt");
			this.cboDefinitions.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cboDefinitions_ButtonClick);
			// 
			// lblProfile
			// 
			resources.ApplyResources(this.lblProfile, "lblProfile");
			this.lblProfile.Name = "lblProfile";
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.Name = "btnClose";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnRun
			// 
			resources.ApplyResources(this.btnRun, "btnRun");
			this.btnRun.Name = "btnRun";
			this.btnRun.Click += new System.EventHandler(this.btnStartExport_Click);
			// 
			// OrderExportDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblProfile);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnRun);
			this.Controls.Add(this.cboDefinitions);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OrderExportDialog";
			this.ShowIcon = false;
			((System.ComponentModel.ISupportInitialize)(this.cboDefinitions.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
