/*
 * Lets a page receive a resource collection with an optional borrowed flag, and drop its cache.
 */
using Jalbeno.Core.Regions;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Library.Forms.Costume;

internal interface IResourceListPage
{
    void SetResources(ts_DataResource_C resources, bool? borrowed);
    void ResetCache();
}
