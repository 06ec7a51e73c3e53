using System;
using Jalbeno.DataClasses;

namespace Jalbeno.Core.Forms.Grid
{
    public class AfterSaveEventArgs : EventArgs
    {
        public AfterSaveEventArgs(ts_DataClass dataClass)
        {
            DataClass = dataClass;
        }

        public ts_DataClass DataClass { get; }
    }
}
