using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// A row object that can be saved, deleted and reset.
    /// </summary>
    public interface IDataClass
    {
        bool Save(out string message);

        bool Delete();

        void RejectChanges();

        bool IsNew { get; }

        bool IsDirty { get; }
    }
}
