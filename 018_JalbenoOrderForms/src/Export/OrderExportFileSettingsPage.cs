/*
 * A WinForms settings page that edits the file output settings of an order export plan: output
 * path, column and row separators, value delimiter and the always-delimit flag. Outside the
 * designer, the constructor binds each control to one OrderExportPlanSettings property through a
 * single BindingSource. Setting Plan makes the plan's PlanSettings object the binding source's
 * data, so edits land directly in that object. EndPageEdit pushes any edit still pending in a
 * control into it.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Jalbeno.Core;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Dispo.Forms;
using Jalbeno.Order.Forms.Properties;

namespace Jalbeno.Order.Forms.Export
{
    public class OrderExportFileSettingsPage : UserControl, IPlanSettingsPage
	{
		private BindingSource m_bindingSource;
        private ts_DataOrderExportPlan m_plan;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblPath;
		private System.Windows.Forms.TextBox txtOutputPath;
		private System.Windows.Forms.TextBox txtRowSeperator;
		private System.Windows.Forms.Label lblRowSeperator;
		private System.Windows.Forms.TextBox txtColumnSeperator;
		private System.Windows.Forms.Label lblColumnSeperator;
		private System.Windows.Forms.TextBox txtValueDelimiter;
		private System.Windows.Forms.Label lblValueDelimiter;
		private System.Windows.Forms.CheckBox chkAlwaysDelimit;
		private System.Windows.Forms.Label lblRowSeparatorNote;
		private DevExpress.Utils.ToolTipController toolTipController;

		public OrderExportFileSettingsPage()
		{
			InitializeComponent();

			// In the designer the bindings are skipped and m_bindingSource stays null.
			if (DesignUtilities.InDesignMode)
				return;

			InitializeDataBindings();
		}

		private void InitializeDataBindings()
		{
			// Binding to the settings type first lets the bindings exist before a plan is set; the
			// plan's settings object comes in with the plan.
			m_bindingSource = new BindingSource { DataSource = typeof(OrderExportPlanSettings) };

			txtOutputPath.DataBindings.Add("Text", m_bindingSource, "OutputPath");
			txtColumnSeperator.DataBindings.Add("Text", m_bindingSource, "ColumnSeparator");
			txtRowSeperator.DataBindings.Add("Text", m_bindingSource, "RowSeparator");
			txtValueDelimiter.DataBindings.Add("Text", m_bindingSource, "ValueDelimiter");
			chkAlwaysDelimit.DataBindings.Add("Checked", m_bindingSource, "AlwaysDelimit");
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
                // m_plan keeps only an order export plan and is null otherwise; only its settings
                // go into the binding source.
                m_plan = value as ts_DataOrderExportPlan;
                // When the cast gives null, the binding source keeps whatever it was bound to
                // before.
                if (m_plan != null)
                    m_bindingSource.DataSource = m_plan.PlanSettings;
			}
		}

		public string Caption
		{
            get { return Resources.OrderExportFileSettingsPage_Caption; }
		}

		public int Sort
		{
			// Sort key among the plan settings pages; the positions plan settings page uses 250.
			get { return 300; }
		}

		public string NameIdentifier
		{
			get { return "OrderExportFileSettingsPage"; }
		}

		public bool EndPageEdit()
		{
			// Commits the edit in progress to the bound settings object; the page never blocks
			// leaving, so it always returns true.
			m_bindingSource.EndEdit();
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

		/// <summary>
		/// Each control takes its text, position and size from the page's resources; the tooltip
		/// controller's AutoPopDelay of 10000 ms keeps a tooltip up for ten seconds.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderExportFileSettingsPage));
			this.lblPath = new System.Windows.Forms.Label();
			this.txtOutputPath = new System.Windows.Forms.TextBox();
			this.txtRowSeperator = new System.Windows.Forms.TextBox();
			this.lblRowSeperator = new System.Windows.Forms.Label();
			this.txtColumnSeperator = new System.Windows.Forms.TextBox();
			this.lblColumnSeperator = new System.Windows.Forms.Label();
			this.txtValueDelimiter = new System.Windows.Forms.TextBox();
			this.lblValueDelimiter = new System.Windows.Forms.Label();
			this.chkAlwaysDelimit = new System.Windows.Forms.CheckBox();
			this.lblRowSeparatorNote = new System.Windows.Forms.Label();
			this.toolTipController = new DevExpress.Utils.ToolTipController();
			this.SuspendLayout();
			// 
			// lblPath
			// 
			resources.ApplyResources(this.lblPath, "lblPath");
			this.lblPath.Name = "lblPath";
			// 
			// txtOutputPath
			// 
			resources.ApplyResources(this.txtOutputPath, "txtOutputPath");
			this.txtOutputPath.Name = "txtOutputPath";
			// 
			// txtRowSeperator
			// 
			resources.ApplyResources(this.txtRowSeperator, "txtRowSeperator");
			this.txtRowSeperator.Name = "txtRowSeperator";
			// 
			// lblRowSeperator
			// 
			resources.ApplyResources(this.lblRowSeperator, "lblRowSeperator");
			this.lblRowSeperator.Name = "lblRowSeperator";
			// 
			// txtColumnSeperator
			// 
			resources.ApplyResources(this.txtColumnSeperator, "txtColumnSeperator");
			this.txtColumnSeperator.Name = "txtColumnSeperator";
			// 
			// lblColumnSeperator
			// 
			resources.ApplyResources(this.lblColumnSeperator, "lblColumnSeperator");
			this.lblColumnSeperator.Name = "lblColumnSeperator";
			// 
			// txtValueDelimiter
			// 
			resources.ApplyResources(this.txtValueDelimiter, "txtValueDelimiter");
			this.txtValueDelimiter.Name = "txtValueDelimiter";
			// 
			// lblValueDelimiter
			// 
			resources.ApplyResources(this.lblValueDelimiter, "lblValueDelimiter");
			this.lblValueDelimiter.Name = "lblValueDelimiter";
			// 
			// chkAlwaysDelimit
			// 
			resources.ApplyResources(this.chkAlwaysDelimit, "chkAlwaysDelimit");
			this.chkAlwaysDelimit.Name = "chkAlwaysDelimit";
			this.chkAlwaysDelimit.UseVisualStyleBackColor = true;
			// 
			// lblRowSeparatorNote
			// 
			resources.ApplyResources(this.lblRowSeparatorNote, "lblRowSeparatorNote");
			this.lblRowSeparatorNote.Name = "lblRowSeparatorNote";
			// 
			// toolTipController
			// 
			this.toolTipController.AutoPopDelay = 10000;
			// 
			// OrderExportFileSettingsPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblRowSeparatorNote);
			this.Controls.Add(this.chkAlwaysDelimit);
			this.Controls.Add(this.txtValueDelimiter);
			this.Controls.Add(this.lblValueDelimiter);
			this.Controls.Add(this.txtColumnSeperator);
			this.Controls.Add(this.lblColumnSeperator);
			this.Controls.Add(this.txtRowSeperator);
			this.Controls.Add(this.lblRowSeperator);
			this.Controls.Add(this.txtOutputPath);
			this.Controls.Add(this.lblPath);
			this.Name = "OrderExportFileSettingsPage";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
