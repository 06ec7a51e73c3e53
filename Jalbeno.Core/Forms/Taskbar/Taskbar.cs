/*
 * Wraps a DevExpress TaskbarAssistant and keeps one such wrapper in a service, through which code
 * reaches the main window's taskbar button.
 */
using DevExpress.Utils.Taskbar;

namespace Jalbeno.Core.Forms.Taskbar
{
    /// <summary>
    /// The main window's taskbar button.
    /// </summary>
    public class DevExpressTaskbar
    {
        public DevExpressTaskbar(TaskbarAssistant taskbarAssistant)
        {
            TaskbarAssistant = taskbarAssistant;
        }

        public TaskbarAssistant TaskbarAssistant { get; }
    }

    public interface ITaskbarService
    {
        DevExpressTaskbar Taskbar { get; }

        void ConfigureTaskbar(DevExpressTaskbar taskbar);
    }

    public class TaskbarService : ITaskbarService
    {
        /// <summary>
        /// Stays null until ConfigureTaskbar is called; a later call replaces the wrapper.
        /// </summary>
        public DevExpressTaskbar Taskbar { get; private set; }

        public void ConfigureTaskbar(DevExpressTaskbar taskbar)
        {
            Taskbar = taskbar;
        }
    }
}
