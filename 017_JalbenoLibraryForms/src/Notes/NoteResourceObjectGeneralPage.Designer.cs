namespace Jalbeno.Library.Forms.Notes
{
	partial class NoteResourceObjectGeneralPage
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NoteResourceObjectGeneralPage));
			this.lblValue = new DevExpress.XtraEditors.LabelControl();
			this.txtBorrowStartDate = new DevExpress.XtraEditors.TextEdit();
			this.txtBorrowPerson = new DevExpress.XtraEditors.TextEdit();
			this.btnBorrow = new DevExpress.XtraEditors.SimpleButton();
			this.btnReturnBurrow = new DevExpress.XtraEditors.SimpleButton();
			this.lblLastBorrowStartDate = new DevExpress.XtraEditors.LabelControl();
			this.lblBorrowedOn = new DevExpress.XtraEditors.LabelControl();
			this.chkIsInactive = new DevExpress.XtraEditors.CheckEdit();
			this.cboCondition = new DevExpress.XtraEditors.LookUpEdit();
			this.txtIdCode = new DevExpress.XtraEditors.TextEdit();
			this.chkIsSetUp = new DevExpress.XtraEditors.CheckEdit();
			this.txtNote = new DevExpress.XtraEditors.MemoEdit();
			this.txtValue = new DevExpress.XtraEditors.TextEdit();
			this.txtName = new DevExpress.XtraEditors.TextEdit();
			this.txtNoteCategory = new DevExpress.XtraEditors.TextEdit();
			this.txtWork = new DevExpress.XtraEditors.TextEdit();
			this.lblIdCode = new DevExpress.XtraEditors.LabelControl();
			this.lblNote = new DevExpress.XtraEditors.LabelControl();
			this.lblCondition = new DevExpress.XtraEditors.LabelControl();
			this.lblName = new DevExpress.XtraEditors.LabelControl();
			this.lblNoteCategorie = new DevExpress.XtraEditors.LabelControl();
			this.lblWork = new DevExpress.XtraEditors.LabelControl();
			this.bsNoteResourceObject = new System.Windows.Forms.BindingSource(this.components);
			this.bsLastBorrow = new System.Windows.Forms.BindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this.txtBorrowStartDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtBorrowPerson.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIsInactive.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboCondition.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtIdCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIsSetUp.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNote.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtValue.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNoteCategory.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWork.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsNoteResourceObject)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsLastBorrow)).BeginInit();
			this.SuspendLayout();
			// 
			// lblValue
			// 
			resources.ApplyResources(this.lblValue, "lblValue");
			this.lblValue.Name = "lblValue";
			// 
			// txtBorrowStartDate
			// 
			resources.ApplyResources(this.txtBorrowStartDate, "txtBorrowStartDate");
			this.txtBorrowStartDate.Name = "txtBorrowStartDate";
			this.txtBorrowStartDate.Properties.Mask.EditMask = resources.GetString("txtBorrowStartDate.Properties.Mask.EditMask");
			this.txtBorrowStartDate.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtBorrowStartDate.Properties.Mask.MaskType")));
			this.txtBorrowStartDate.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtBorrowStartDate.Properties.Mask.UseMaskAsDisplayFormat")));
			this.txtBorrowStartDate.Properties.ReadOnly = true;
			// 
			// txtBorrowPerson
			// 
			resources.ApplyResources(this.txtBorrowPerson, "txtBorrowPerson");
			this.txtBorrowPerson.Name = "txtBorrowPerson";
			this.txtBorrowPerson.Properties.ReadOnly = true;
			// 
			// btnBorrow
			// 
			resources.ApplyResources(this.btnBorrow, "btnBorrow");
			this.btnBorrow.Name = "btnBorrow";
			this.btnBorrow.Click += new System.EventHandler(this.btnAddBorrow_Click);
			// 
			// btnReturnBurrow
			// 
			resources.ApplyResources(this.btnReturnBurrow, "btnReturnBurrow");
			this.btnReturnBurrow.Name = "btnReturnBurrow";
			this.btnReturnBurrow.Click += new System.EventHandler(this.btnReturnBurrow_Click);
			// 
			// lblLastBorrowStartDate
			// 
			resources.ApplyResources(this.lblLastBorrowStartDate, "lblLastBorrowStartDate");
			this.lblLastBorrowStartDate.Name = "lblLastBorrowStartDate";
			// 
			// lblBorrowedOn
			// 
			resources.ApplyResources(this.lblBorrowedOn, "lblBorrowedOn");
			this.lblBorrowedOn.Name = "lblBorrowedOn";
			// 
			// chkIsInactive
			// 
			resources.ApplyResources(this.chkIsInactive, "chkIsInactive");
			this.chkIsInactive.Name = "chkIsInactive";
			this.chkIsInactive.Properties.Caption = resources.GetString("chkIsInactive.Properties.Caption");
			// 
			// cboCondition
			// 
			resources.ApplyResources(this.cboCondition, "cboCondition");
			this.cboCondition.Name = "cboCondition";
			this.cboCondition.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboCondition.Properties.Buttons"))))});
			// 
			// txtIdCode
			// 
			this.txtIdCode.AllowDrop = true;
			resources.ApplyResources(this.txtIdCode, "txtIdCode");
			this.txtIdCode.Name = "txtIdCode";
			// 
			// chkIsSetUp
			// 
			resources.ApplyResources(this.chkIsSetUp, "chkIsSetUp");
			this.chkIsSetUp.Name = "chkIsSetUp";
			this.chkIsSetUp.Properties.Caption = resources.GetString("chkIsSetUp.Properties.Caption");
			// 
			// txtNote
			// 
			resources.ApplyResources(this.txtNote, "txtNote");
			this.txtNote.Name = "txtNote";
			// 
			// txtValue
			// 
			resources.ApplyResources(this.txtValue, "txtValue");
			this.txtValue.Name = "txtValue";
			this.txtValue.Properties.EditFormat.FormatString = "N2";
			this.txtValue.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtValue.Properties.Mask.EditMask = resources.GetString("txtValue.Properties.Mask.EditMask");
			this.txtValue.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtValue.Properties.Mask.MaskType")));
			this.txtValue.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtValue.Properties.Mask.UseMaskAsDisplayFormat")));
			// 
			// txtName
			// 
			resources.ApplyResources(this.txtName, "txtName");
			this.txtName.Name = "txtName";
			// 
			// txtNoteCategory
			// 
			resources.ApplyResources(this.txtNoteCategory, "txtNoteCategory");
			this.txtNoteCategory.Name = "txtNoteCategory";
			this.txtNoteCategory.Properties.ReadOnly = true;
			// 
			// txtWork
			// 
			resources.ApplyResources(this.txtWork, "txtWork");
			this.txtWork.Name = "txtWork";
			this.txtWork.Properties.ReadOnly = true;
			// 
			// lblIdCode
			// 
			resources.ApplyResources(this.lblIdCode, "lblIdCode");
			this.lblIdCode.Name = "lblIdCode";
			// 
			// lblNote
			// 
			resources.ApplyResources(this.lblNote, "lblNote");
			this.lblNote.Name = "lblNote";
			// 
			// lblCondition
			// 
			resources.ApplyResources(this.lblCondition, "lblCondition");
			this.lblCondition.Name = "lblCondition";
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			// 
			// lblNoteCategorie
			// 
			resources.ApplyResources(this.lblNoteCategorie, "lblNoteCategorie");
			this.lblNoteCategorie.Name = "lblNoteCategorie";
			// 
			// lblWork
			// 
			resources.ApplyResources(this.lblWork, "lblWork");
			this.lblWork.Name = "lblWork";
			// 
			// NoteResourceObjectGeneralPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblValue);
			this.Controls.Add(this.txtBorrowStartDate);
			this.Controls.Add(this.txtBorrowPerson);
			this.Controls.Add(this.btnBorrow);
			this.Controls.Add(this.btnReturnBurrow);
			this.Controls.Add(this.lblLastBorrowStartDate);
			this.Controls.Add(this.lblBorrowedOn);
			this.Controls.Add(this.chkIsInactive);
			this.Controls.Add(this.cboCondition);
			this.Controls.Add(this.txtIdCode);
			this.Controls.Add(this.chkIsSetUp);
			this.Controls.Add(this.txtNote);
			this.Controls.Add(this.txtValue);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.txtNoteCategory);
			this.Controls.Add(this.txtWork);
			this.Controls.Add(this.lblIdCode);
			this.Controls.Add(this.lblNote);
			this.Controls.Add(this.lblCondition);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblNoteCategorie);
			this.Controls.Add(this.lblWork);
			this.Name = "NoteResourceObjectGeneralPage";
			this.Load += new System.EventHandler(this.NoteResourceObjectGeneralPage_Load);
			((System.ComponentModel.ISupportInitialize)(this.txtBorrowStartDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtBorrowPerson.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIsInactive.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboCondition.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtIdCode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIsSetUp.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNote.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtValue.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNoteCategory.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWork.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsNoteResourceObject)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsLastBorrow)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private DevExpress.XtraEditors.LabelControl lblValue;
		private DevExpress.XtraEditors.TextEdit txtBorrowStartDate;
		private DevExpress.XtraEditors.TextEdit txtBorrowPerson;
		private DevExpress.XtraEditors.SimpleButton btnBorrow;
		private DevExpress.XtraEditors.SimpleButton btnReturnBurrow;
		private DevExpress.XtraEditors.LabelControl lblLastBorrowStartDate;
		private DevExpress.XtraEditors.LabelControl lblBorrowedOn;
		private DevExpress.XtraEditors.CheckEdit chkIsInactive;
		private DevExpress.XtraEditors.LookUpEdit cboCondition;
		private DevExpress.XtraEditors.TextEdit txtIdCode;
		private DevExpress.XtraEditors.CheckEdit chkIsSetUp;
		private DevExpress.XtraEditors.MemoEdit txtNote;
		private DevExpress.XtraEditors.TextEdit txtValue;
		private DevExpress.XtraEditors.TextEdit txtName;
		private DevExpress.XtraEditors.TextEdit txtNoteCategory;
		private DevExpress.XtraEditors.TextEdit txtWork;
		private DevExpress.XtraEditors.LabelControl lblIdCode;
		private DevExpress.XtraEditors.LabelControl lblNote;
		private DevExpress.XtraEditors.LabelControl lblCondition;
		private DevExpress.XtraEditors.LabelControl lblName;
		private DevExpress.XtraEditors.LabelControl lblNoteCategorie;
		private DevExpress.XtraEditors.LabelControl lblWork;
		private System.Windows.Forms.BindingSource bsNoteResourceObject;
		private System.Windows.Forms.BindingSource bsLastBorrow;
	}
}
