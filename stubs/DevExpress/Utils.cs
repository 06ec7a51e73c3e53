// Stand-in for the DevExpress WinForms controls (not served): appearance, tool tips and the taskbar assistant.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }

    public class TextOptions
    {
        public Trimming Trimming { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
        public bool UseFont { get; set; }
    }

    public class AppearanceObject
    {
        public static Font DefaultFont { get; set; } = Control.DefaultFont;
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public Font Font { get; set; }
    }

    /// <summary>
    /// The ToolTip is tied to no control, so AutoPopDelay changes nothing that is shown, unlike
    /// DevExpress, whose default controller governs its controls' tool tips.
    /// </summary>
    public class ToolTipController
    {
        private readonly ToolTip m_toolTip = new ToolTip();
        public static ToolTipController DefaultController { get; } = new ToolTipController();
        public int AutoPopDelay { get => m_toolTip.AutoPopDelay; set => m_toolTip.AutoPopDelay = value; }
    }
}

namespace DevExpress.Utils.Taskbar
{
    /// <summary>
    /// Nothing reaches the Windows taskbar here, unlike DevExpress, which shows progress and jump
    /// lists on the button.
    /// </summary>
    public class TaskbarAssistant : System.ComponentModel.Component
    {
        public Control ParentControl { get; set; }
        public System.Collections.Generic.List<object> JumpListTasksCategory { get; } = new System.Collections.Generic.List<object>();
    }
}

namespace DevExpress.Utils.Taskbar.Core
{
    public enum TaskbarButtonProgressMode { NoProgress, Indeterminate, Normal, Error, Paused }
}
