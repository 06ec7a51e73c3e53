/*
 * Declares the services the UI uses for messages, the main window and shell, colours and
 * appointments, and implements the colour and appointment ones. ColorService colours a day from
 * the holiday list in the basic cache and from the weekday, and reads its configurable colours
 * from the global settings with fixed defaults. It also opens the standard colour dialog.
 * AppointmentService turns an appointment status into a font style.
 */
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

        void ShowError(string message, System.Exception error);

        MessageServiceResult AskYesNoQuestion(string question);

        void ShowInformation(string message, string caption);

        MessageServiceResult AskYesNoQuestion(string question, string caption);

        MessageServiceResult AskYesNoCancelQuestion(string question);

        /// <summary>
        /// Asks before something that cannot be undone; true only when the user confirms.
        /// </summary>
        bool AskConfirmationQuestion(string question, string caption, string confirmation);

        MessageServiceResult AskYesNoCancelQuestion(string question, string caption);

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
        /// <summary>
        /// The back colour of a day: weekends and holidays stand out.
        /// </summary>
        System.Drawing.Color GetColorForDate(DateTime date);

        /// <summary>
        /// The holiday or weekend colour of a day, unless left out; else defaultColor.
        /// </summary>
        System.Drawing.Color GetColorForDate(DateTime date, System.Drawing.Color defaultColor, bool ignoreHolidays, bool ignoreWeekends);

        System.Drawing.Color GetSystemColor(SystemColorType type);

        /// <summary>
        /// Lets the user pick a colour, starting from color (emptyColor when it is empty); false when canceled.
        /// </summary>
        bool ShowColorDialog(ref System.Drawing.Color color, System.Drawing.Color emptyColor);
    }

    public class ColorService : IColorService
    {
        public System.Drawing.Color GetColorForDate(DateTime date)
        {
            // A holiday wins over the weekday, so a Saturday that is a holiday gets LightSalmon,
            // not LightGray. Only the date part is looked up, so the time of day does not matter.
            if (DataClasses.Global.ts_evt.BasicCache.Holidays.ContainsKey(date.Date))
            {
                return System.Drawing.Color.LightSalmon;
            }
            // These colours are fixed, unlike the overload below, which reads them from the
            // settings.
            return date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday ? System.Drawing.Color.LightGray : System.Drawing.Color.White;
        }

        public System.Drawing.Color GetColorForDate(DateTime date, System.Drawing.Color defaultColor, bool ignoreHolidays, bool ignoreWeekends)
        {
            // The holiday is checked first, so a holiday on a Sunday keeps the holiday colour
            // unless ignoreHolidays is set; with ignoreWeekends set as well, it gets defaultColor.
            if (!ignoreHolidays && DataClasses.Global.ts_evt.BasicCache.Holidays.ContainsKey(date.Date))
            {
                return GetSystemColor(SystemColorType.Holiday);
            }
            // Saturday and Sunday both take the Sunday colour.
            return !ignoreWeekends && (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday) ? GetSystemColor(SystemColorType.Sunday) : defaultColor;
        }

        public bool ShowColorDialog(ref System.Drawing.Color color, System.Drawing.Color emptyColor)
        {
            // An unset colour starts the dialog at emptyColor instead; FullOpen opens the custom
            // colour part at once.
            using (var dialog = new System.Windows.Forms.ColorDialog { Color = color.IsEmpty ? emptyColor : color, FullOpen = true })
            {
                // Any result other than OK, such as closing the dialog, leaves color unchanged and
                // returns false.
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return false;
                }
                color = dialog.Color;
                return true;
            }
        }

        /// <summary>
        /// Holds a default for each SystemColorType member; a member without an entry makes
        /// GetSystemColor throw KeyNotFoundException.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<SystemColorType, System.Drawing.Color> DefaultSystemColors = new System.Collections.Generic.Dictionary<SystemColorType, System.Drawing.Color>
        {
            { SystemColorType.MaTimeplanProduction, System.Drawing.Color.LightSteelBlue },
            { SystemColorType.Holiday, System.Drawing.Color.LightSalmon },
            { SystemColorType.Sunday, System.Drawing.Color.LightGray }
        };

        /// <summary>
        /// The colour set in the global settings (section "SystemColors", the type's name, ARGB), else the type's default.
        /// </summary>
        public System.Drawing.Color GetSystemColor(SystemColorType type)
        {
            // The default is passed as an ARGB int along with the section and the key, and the int
            // that comes back becomes a colour through FromArgb, alpha included.
            var argb = DataClasses.ts_DataSetting_C.GetGlobalSetting("SystemColors", type.ToString(), DefaultSystemColors[type].ToArgb());
            return System.Drawing.Color.FromArgb(argb);
        }
    }

    /// <summary>
    /// Appointments of persons.
    /// </summary>
    public interface IAppointmentService
    {
    }

    public class AppointmentService : IAppointmentService
    {
        /// <summary>
        /// Cancelled appointments are struck out, tentative ones italic.
        /// </summary>
        public static System.Drawing.FontStyle GetFontStyleFromStatus(Jalbeno.Framework.eAppStatus status, bool bold)
        {
            // Bold or regular is the base; a deleted status adds Strikeout and a tentative one
            // adds Italic, so a bold tentative appointment gets Bold and Italic together. Any
            // other status keeps the base.
            var style = bold ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular;
            if (status == Jalbeno.Framework.eAppStatus.AppStatusDeleted)
                return style | System.Drawing.FontStyle.Strikeout;
            return status == Jalbeno.Framework.eAppStatus.Tentative ? style | System.Drawing.FontStyle.Italic : style;
        }
    }

    public static class ModuleNames
    {
        public const string ContactShared = "Contact.Shared";
    }
}
