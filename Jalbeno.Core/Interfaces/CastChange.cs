using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Interfaces
{
    /// <summary>
    /// A cast to be saved through the cast service.
    /// </summary>
    public class CastChange
    {
        public CastChange(ts_DataCast cast)
        {
            Cast = cast;
        }

        public ts_DataCast Cast { get; }
    }
}
