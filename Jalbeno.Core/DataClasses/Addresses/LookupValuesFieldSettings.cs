using System.Collections.Generic;

namespace Jalbeno.DataClasses.Addresses
{
    /// <summary>
    /// The values a lookup field offers.
    /// </summary>
    public class LookupValuesFieldSettings
    {
        public List<LookupValue> LookupValues { get; set; } = new List<LookupValue>();
    }
}
