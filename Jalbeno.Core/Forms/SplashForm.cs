/*
 * Builds a borderless, centred, white 400 by 120 splash screen with one label filling it, and
 * reacts to the commands sent to it.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;

namespace Jalbeno.Core.Forms
{
    /// <summary>
    /// Shown while the program starts.
    /// </summary>
    public class SplashForm : SplashScreen
    {
        public SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            Size = new Size(400, 120);
            BackColor = Color.White;
            Controls.Add(new Label
            {
                Text = "jalbeno v4",
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(FontFamily.GenericSansSerif, 20f)
            });
        }

        public override void ProcessCommand(System.Enum cmd, object arg)
        {
            // Compares the command by its name, so any enum value named BringToFront brings the
            // form forward; all other commands are ignored.
            if (cmd.ToString() == "BringToFront")
            {
                BringToFront();
            }
        }
    }
}
