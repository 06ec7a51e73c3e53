/*
 * Event arguments carrying one duty roster entry, fixed at construction.
 */
using System;

namespace Jalbeno.DataClasses.Perso
{
    public class DienstplanEventArgs : EventArgs
    {
        public DienstplanEventArgs(ts_DataDutyRoster entry)
        {
            Entry = entry;
        }

        public ts_DataDutyRoster Entry { get; }
    }
}
