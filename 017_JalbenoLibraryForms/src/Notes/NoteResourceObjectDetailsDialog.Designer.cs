namespace Jalbeno.Library.Forms.Notes
{
    partial class NoteResourceObjectDetailsDialog
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NoteResourceObjectDetailsDialog));
            this.tcContent = new DevExpress.XtraTab.XtraTabControl();
            this.bntSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.bsNoteResourceObject = new System.Windows.Forms.BindingSource(this.components);
            this.bsLastBorrow = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tcContent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsNoteResourceObject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsLastBorrow)).BeginInit();
            this.SuspendLayout();
            // 
            // tcContent
            // 
            resources.ApplyResources(this.tcContent, "tcContent");
            this.tcContent.Name = "tcContent";
            // 
            // bntSave
            // 
            resources.ApplyResources(this.bntSave, "bntSave");
            this.bntSave.Name = "bntSave";
            this.bntSave.Click += new System.EventHandler(this.bntSave_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // NoteResourceObjectDetailsDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.bntSave);
            this.Controls.Add(this.tcContent);
            this.Name = "NoteResourceObjectDetailsDialog";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NoteResourceObjectDetailsDialog_FormClosing);
            this.Load += new System.EventHandler(this.NoteResourceObjectDetailsDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tcContent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsNoteResourceObject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsLastBorrow)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraTab.XtraTabControl tcContent;
        private DevExpress.XtraEditors.SimpleButton bntSave;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.BindingSource bsNoteResourceObject;
        private System.Windows.Forms.BindingSource bsLastBorrow;
    }
}
