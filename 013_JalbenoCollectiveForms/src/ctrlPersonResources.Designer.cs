namespace Jalbeno.Collective.Forms
{
	using System.Windows.Forms;
    using Jalbeno.Collective.Forms.Instruments;

    partial class ctrlPersonResources {
		private System.ComponentModel.IContainer components = null;

        private InstrumentsGridControl instrumentsGridControl;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlPersonResources));
            this.instrumentsGridControl = new InstrumentsGridControl();
            this.SuspendLayout();
            // 
            // instrumentsGridControl
            // 
            resources.ApplyResources(this.instrumentsGridControl, "instrumentsGridControl");
            this.instrumentsGridControl.Instruments = null;
            this.instrumentsGridControl.Name = "instrumentsGridControl";
            // 
            // ctrlPersonResources
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.instrumentsGridControl);
            this.Name = "ctrlPersonResources";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ctrlResources_HelpRequested);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
