using System;
using System.Collections.Generic;
using Jalbeno.DataClasses;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// Entries held back on saving, with their warnings.
    /// </summary>
    public class ValidationErrorEventArgs : EventArgs
    {
        public ValidationErrorEventArgs(IList<ICheckObjects> checkObjects)
        {
            CheckObjects = checkObjects;
        }

        public IList<ICheckObjects> CheckObjects { get; }
    }
}
