using System;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Dispo.Forms.Activities
{
    /// <summary>
    /// The activity that was added, changed or deleted.
    /// </summary>
    public class ActivityEventHandlerArgs : EventArgs
    {
        public ActivityEventHandlerArgs(ts_DataActivity activity)
        {
            Activity = activity;
        }

        public ts_DataActivity Activity { get; }
    }
}
