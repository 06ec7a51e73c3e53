// Stand-in for the DevExpress WinForms controls (not served): the members the program calls, on plain Windows Forms.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}

namespace DevExpress.Skins
{
    public static class SkinManager
    {
        /// <summary>
        /// The body is empty in this stub, unlike DevExpress, where this call makes XtraForm
        /// windows draw their title bars and borders with the active skin.
        /// </summary>
        public static void EnableFormSkins() { }
    }
}

namespace DevExpress.XtraEditors
{
    public class FormIconOptions
    {
        private readonly Form m_form;
        public FormIconOptions(Form form) { m_form = form; }
        public Icon Icon { get => m_form.Icon; set { if (value != null) m_form.Icon = value; } }
    }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            IconOptions = new FormIconOptions(this);
        }

        public FormIconOptions IconOptions { get; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class XtraUserControl : UserControl
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public static class WindowsFormsSettings
    {
        public static bool SmartMouseWheelProcessing { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem
    {
        public static int EditValueChangedFiringDelay { get; set; }
    }
}

namespace DevExpress.XtraEditors.Popup
{
    public class SimplePopupBaseForm : System.Windows.Forms.Form
    {
        public static bool ForceRemotingCompatibilityMode { get; set; }
    }
}
