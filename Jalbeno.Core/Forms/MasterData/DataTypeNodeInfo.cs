using System;
using Jalbeno.DataClasses;

namespace Jalbeno.Core.Forms.MasterData
{
    /// <summary>
    /// A kind of master data the dialog edits: its collection type, shown for the module.
    /// </summary>
    public class DataTypeNodeInfo
    {
        public ts_Module ModuleFilter { get; set; }

        public Type DataType { get; set; }
    }
}
