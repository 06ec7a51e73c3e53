using System.Collections.Generic;

namespace Jalbeno.Framework.Utility
{
    /// <summary>
    /// A list of values kept in settings; its text is the number of entries.
    /// </summary>
    public class CollectionWithFunctions<T> : List<T>
    {
        public override string ToString() => Count.ToString();
    }
}
