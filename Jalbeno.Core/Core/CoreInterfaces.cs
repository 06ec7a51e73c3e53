using System;
using System.ComponentModel;

namespace Jalbeno.Core
{
    public enum MessageServiceResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No
    }

    public interface IMessageService
    {
        void ShowInformation(string message);

        void ShowWarning(string message);

        void ShowError(string message);

        void ShowError(string message, string caption);

        MessageServiceResult AskYesNoQuestion(string question);

        void ShowWarningTopMost(string message);

        MessageServiceResult AskYesNoWarning(string question);

        MessageServiceResult AskYesNoQuestionTopMost(string question, string caption);
    }

    public interface IMainWindow
    {
        event EventHandler WindowShown;

        event CancelEventHandler WindowClosing;

        event EventHandler WindowClosed;

        IntPtr Handle { get; }

        string Title { get; set; }

        void Show();

        bool Close();

        void ResetForm();

        void InitializeForm();
    }

    public interface IShell
    {
        event EventHandler MainWindowShown;

        event EventHandler MainWindowClosed;

        IMainWindow MainWindow { get; }

        bool IsApplicationExiting { get; }

        void ShowMainWindow();

        bool CloseMainWindow();

        void ReLoadMainWindow();

        bool ExitApplication();
    }

    /// <summary>
    /// Colours the program shows things in.
    /// </summary>
    public interface IColorService
    {
    }

    public class ColorService : IColorService
    {
    }

    /// <summary>
    /// Appointments of persons.
    /// </summary>
    public interface IAppointmentService
    {
    }

    public class AppointmentService : IAppointmentService
    {
    }

    public static class ModuleNames
    {
        public const string ContactShared = "Contact.Shared";
    }
}
