using System;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// The fields every document has: today's date and the user.
    /// </summary>
    public class CommonDocumentData
    {
        public DateTime Today => DateTime.Today;

        public string User => DataClasses.Global.ts_evt.Security?.User?.ToString();
    }
}
