/*
 * Edits a plan's name and note through data binding rather than by copying values.
 * InitializeDataBindings ties the two text boxes to the Name and Note of the binding source's
 * current item.
 */
using System.Drawing;
using System.Windows.Forms;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Dispo.Forms.Plan
{
    /// <summary>
    /// The name and note of a plan, bound to the plan of a binding source.
    /// </summary>
    public class ctrlGeneralPlanSettings : UserControl
    {
        private readonly TextBox txtName = new TextBox { Name = "txtName", Location = new Point(100, 6), Width = 250 };
        private readonly TextBox txtNote = new TextBox { Name = "txtNote", Location = new Point(100, 34), Width = 250 };

        public ctrlGeneralPlanSettings()
        {
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Name", Location = new Point(6, 9), AutoSize = true }, txtName,
                new Label { Text = "Note", Location = new Point(6, 37), AutoSize = true }, txtNote
            });
        }

        public BindingSource BindingSource { get; set; }

        public void InitializeDataBindings(BindingSource bindingSource)
        {
            BindingSource = bindingSource;
            // OnPropertyChanged pushes every keystroke into the bound plan, so there is no
            // separate commit step. Call this method only once per control, because WinForms
            // throws when a second binding targets the same Text property.
            txtName.DataBindings.Add(nameof(TextBox.Text), bindingSource, nameof(ts_DataPlanLayout.Name), true, DataSourceUpdateMode.OnPropertyChanged);
            txtNote.DataBindings.Add(nameof(TextBox.Text), bindingSource, nameof(ts_DataPlanLayout.Note), true, DataSourceUpdateMode.OnPropertyChanged);
        }
    }
}
