using System;
using System.Linq;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A layout of the address list: its name and the person columns it shows.
    /// </summary>
    [Table("addressplan", "addressplanid")]
    public class ts_DataAddressPlan : ts_DataObject
    {
        public int AddressPlanId { get; set; }
        public string Name { get; set; }
        public string Columns { get; set; }

        public string[] GetColumns()
        {
            return (Columns ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()).ToArray();
        }

        public override string ToString() => Name;
    }
}
