/*
 * Builds a fixed-size dialog around a property grid, with a bold caption line, a description line
 * and an OK button. Caption and description texts are set through properties after construction.
 */
using System.Windows.Forms;

namespace Jalbeno.Framework.Forms
{
    /// <summary>
    /// Edits the properties of an object in a property grid.
    /// </summary>
    public class frmProperties : Form
    {
        private readonly Label m_lblCaption;
        private readonly Label m_lblDescription;

        public frmProperties(object selectedObject)
        {
            Width = 500;
            Height = 450;
            StartPosition = FormStartPosition.CenterParent;
            // The grid writes edits straight into the passed object while the form is open.
            var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = selectedObject };
            m_lblDescription = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 20 };
            m_lblCaption = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 24, Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold) };
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // Docking runs in reverse order of adding: the button takes the bottom, the caption
            // docks at the top above the description, and the grid fills what is left.
            Controls.Add(grid);
            Controls.Add(m_lblDescription);
            Controls.Add(m_lblCaption);
            Controls.Add(btnOk);
            AcceptButton = btnOk;
        }

        public string Caption
        {
            get { return m_lblCaption.Text; }
            set { m_lblCaption.Text = value; }
        }

        public string Description
        {
            get { return m_lblDescription.Text; }
            set { m_lblDescription.Text = value; }
        }
    }
}
