/*
 * Declares an optional activity resources feature with a fixed identifier and a localized name,
 * category and description; it is not available by default.
 */
using Jalbeno.Contact.Forms.Properties;
using Jalbeno.Core.Features;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Contact.Forms.Features
{
    public class ActivityResourcesFeature : IFeature
    {
        public string Id => "jalbeno.dispo.ActivityResources";

        [NotNull]
        public string Name => Resources.ActivityResourcesFeature_Name;

        [NotNull]
        public string Category => Resources.ActivityResourcesFeature_Category;

        [NotNull]
        public string Description => Resources.ActivityResourcesFeature_Description;

        public bool IsAvailableByDefault => false;
    }
}
