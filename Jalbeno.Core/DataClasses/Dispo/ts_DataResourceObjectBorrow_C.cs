using System.Collections.Generic;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The borrows of a copy, newest first.
    /// </summary>
    public class ts_DataResourceObjectBorrow_C : List<ts_DataResourceObjectBorrow>
    {
        private readonly ts_DataResourceObject m_resourceObject;

        public ts_DataResourceObjectBorrow_C(TsDBA connection, ts_DataResourceObject resourceObject)
            : base(resourceObject.IsNew ? new List<ts_DataResourceObjectBorrow>() : ts_DataClass.LoadData<ts_DataResourceObjectBorrow>("resourceobjectid = @p0", resourceObject.ResourceObjectId))
        {
            m_resourceObject = resourceObject;
            Sort((a, b) => Comparer<System.DateTime?>.Default.Compare(b.StartDate, a.StartDate));
        }

        /// <summary>
        /// A new borrow of the copy, added to the list.
        /// </summary>
        public ts_DataResourceObjectBorrow GetNew()
        {
            var borrow = new ts_DataResourceObjectBorrow { ResourceObjectId = m_resourceObject.ResourceObjectId };
            Add(borrow);
            return borrow;
        }
    }
}
