/*
 * A small user control holding two radio buttons whose text and layout come from the control's
 * resources.
 */
using System.ComponentModel;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
	public class ProductionOrWeeksSelector : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;

		public ProductionOrWeeksSelector()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.
		// Do not modify it using the code editor.
		private void InitializeComponent()
		{
			var resources = new global::System.ComponentModel.ComponentResourceManager(typeof(ProductionOrWeeksSelector));
			rbWeeks = new System.Windows.Forms.RadioButton();
			rbProduction = new System.Windows.Forms.RadioButton();
			SuspendLayout()
				;
			resources.ApplyResources(rbWeeks, "rbWeeks");
			rbWeeks.Name = "rbWeeks";
			rbWeeks.TabStop = true;
			rbWeeks.UseVisualStyleBackColor = true;
			resources.ApplyResources(rbProduction, "rbProduction");
			rbProduction.FlatAppearance.BorderSize = 0;
			rbProduction.Name = "rbProduction";
			rbProduction.TabStop = true;
			rbProduction.UseVisualStyleBackColor = true;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(rbWeeks);
			Controls.Add(rbProduction);
			Name = "ProductionOrWeeksSelector";
			ResumeLayout(false)
				;
		}

		/// <summary>
		/// Both buttons sit in the same container, so WinForms treats them as one group and
		/// checking one unchecks the other.
		/// </summary>
		private System.Windows.Forms.RadioButton rbWeeks;
		private System.Windows.Forms.RadioButton rbProduction;
	}
}
