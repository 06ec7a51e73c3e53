/*
 * Page contract that adds a read-only availability flag.
 */
using Jalbeno.Core.Regions;

namespace Jalbeno.Library.Forms.Notes
{
    public interface INoteResourceObjectPage: IPage
    {
        /// <summary>
        /// Getter only; implementers decide how it is computed.
        /// </summary>
        bool IsAvailable { get; }
    }
}
