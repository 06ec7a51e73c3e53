/*
 * Maps three check boxes to and from a CostumepartCopySettings. The boxes are public, so a caller
 * can, for example, disable the picture option before showing the dialog.
 */
using System.Windows.Forms;

namespace Jalbeno.Library.Forms.Costume;

/// <summary>
/// Asks what a copy of a costume part takes over.
/// </summary>
public class CostumePartCopySettingsDialog : Form
{
    public readonly CheckBox chkUsings = new CheckBox { Dock = DockStyle.Top, Text = "Costumes using the part" };
    public readonly CheckBox chkDynamicFields = new CheckBox { Dock = DockStyle.Top, Text = "Field values" };
    public readonly CheckBox chkPicture = new CheckBox { Dock = DockStyle.Top, Text = "Picture" };

    public CostumePartCopySettingsDialog()
    {
        Text = "Copy costume part";
        var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        Controls.AddRange(new Control[] { ok, chkPicture, chkDynamicFields, chkUsings });
        AcceptButton = ok;
    }

    public CostumepartCopySettings Settings
    {
        // Builds a new object on each read. The picture counts only while its box is enabled, so a
        // checked but disabled box yields CopyPicture false.
        get => new CostumepartCopySettings { CopyUsings = chkUsings.Checked, CopyDynamicFields = chkDynamicFields.Checked, CopyPicture = chkPicture.Checked && chkPicture.Enabled };
        set
        {
            // Copies the values without keeping the object or touching Enabled; a null value
            // throws.
            chkUsings.Checked = value.CopyUsings;
            chkDynamicFields.Checked = value.CopyDynamicFields;
            chkPicture.Checked = value.CopyPicture;
        }
    }
}
