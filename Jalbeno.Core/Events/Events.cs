using System;
using Jalbeno.Core.Notification;
using Jalbeno.Framework.Composite.Events;

namespace Jalbeno.Core.Events
{
    public class ProgressData
    {
        public string NotifierId { get; set; }
        public int Value { get; set; }
        public string Text { get; set; }
    }

    public class NotifyStatusTextChangeEvent : PubSubEvent<string>
    {
    }

    /// <summary>
    /// Starts a progress: the notifier id and the maximum.
    /// </summary>
    public class StartProgressEvent : PubSubEvent<Tuple<string, int>>
    {
    }

    public class NotifyProgressChangedEvent : PubSubEvent<ProgressData>
    {
    }

    /// <summary>
    /// Ends the progress of the notifier id.
    /// </summary>
    public class EndProgressEvent : PubSubEvent<string>
    {
    }

    public class ApplicationConfigurationChanged : PubSubEvent<object>
    {
    }

    public class DisplayInfoBarEvent : PubSubEvent<IInfoBarData>
    {
    }

    public class DisplayToastNotificationEvent : PubSubEvent<IToastNotificationData>
    {
    }
}

namespace Jalbeno.Core.Messages
{
    /// <summary>
    /// Tells the holders of cached data that the caches were emptied.
    /// </summary>
    public class ResetCacheEvent : PubSubEvent<object>
    {
    }
}
