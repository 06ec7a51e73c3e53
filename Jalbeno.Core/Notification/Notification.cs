/*
 * Holds the data for the program's info bar and toast notifications. A toast supplies its buttons,
 * and when one is clicked it answers whether to close. InfoBarData carries only a fixed text.
 * ToastNotificationData is settable data with no buttons; it closes on any button click and does
 * nothing when the toast itself is clicked.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Jalbeno.Core.Notification
{
    public interface IInfoBarData
    {
        string Text { get; }
    }

    public class ToastNotificationButtonConfiguration
    {
        public string Name { get; set; }
        public Image Image { get; set; }
        public string ToolTip { get; set; }
    }

    public interface IToastNotificationData
    {
        string Id { get; }
        string Caption { get; }
        string Message { get; }
        Image Image { get; }

        IEnumerable<ToastNotificationButtonConfiguration> GetButtonConfigurations();

        /// <summary>
        /// Returns true when the toast is to close.
        /// </summary>
        bool ToastNotificationButtonClicked(string buttonName);

        void ToastNotificationClicked();
    }
}

namespace Jalbeno.Core.Notifications
{
    using Jalbeno.Core.Notification;

    public class InfoBarData : IInfoBarData
    {
        public InfoBarData(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }

    /// <summary>
    /// A toast without buttons of its own that closes when clicked.
    /// </summary>
    public class ToastNotificationData : IToastNotificationData
    {
        public string Id { get; set; }
        public string Caption { get; set; }
        public string Message { get; set; }
        public Image Image { get; set; }

        /// <summary>
        /// Returns a new empty array on each call, never null.
        /// </summary>
        public IEnumerable<ToastNotificationButtonConfiguration> GetButtonConfigurations() => new ToastNotificationButtonConfiguration[0];

        public bool ToastNotificationButtonClicked(string buttonName) => true;

        public void ToastNotificationClicked()
        {
        }
    }
}
