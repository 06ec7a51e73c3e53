/*
 * A page that also reports whether it is currently available.
 */
using Jalbeno.Core.Regions;

namespace Jalbeno.Library.Forms.Notes;

public interface INoteResourcePage : IPage
{
    bool IsAvailable { get; }
    
}
