/*
 * Event data with a progress percentage and a status text, both fixed by the constructor; the
 * percentage gets no range check.
 */
using System;

namespace Jalbeno.Framework.Forms.Classes
{
    public class StatusChangedEventArgs : EventArgs
    {
        public StatusChangedEventArgs(int progressPercentage, string statusInfo)
        {
            ProgressPercentage = progressPercentage;
            StatusInfo = statusInfo;
        }

        public int ProgressPercentage { get; }

        public string StatusInfo { get; }
    }
}
