using System.Collections.Generic;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// Data held back with warnings, for the user to apply or reject.
    /// </summary>
    public interface ICheckObjects
    {
        string Text { get; }

        IList<string> Warnings { get; }

        bool Apply();

        bool Reject();
    }
}
