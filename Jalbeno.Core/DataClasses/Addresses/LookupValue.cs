/*
 * A single lookup value, held as a settable string.
 */
namespace Jalbeno.DataClasses.Addresses
{
    public class LookupValue
    {
        public string Value { get; set; }
    }
}
