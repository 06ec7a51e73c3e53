/*
 * Fills the list once, in the constructor, with the attachment categories loaded through the
 * caller's connection.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// All person attachment categories.
    /// </summary>
    public class ts_DataPersonAttachmentCategory_C : List<ts_DataPersonAttachmentCategory>
    {
        public ts_DataPersonAttachmentCategory_C(TsDBA connection)
            : base(ts_DataObject.Load<ts_DataPersonAttachmentCategory>(connection))
        {
        }
    }
}
