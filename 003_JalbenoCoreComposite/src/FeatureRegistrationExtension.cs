namespace Jalbeno.Core.Composite
{
    using Jalbeno.Core.Features;

    using global::Unity;
    using global::Unity.Builder;
    using global::Unity.Extension;

    /// <summary>
    /// Adds the feature check to every resolve of the container.
    /// </summary>
    public class FeatureRegistrationExtension : UnityContainerExtension
    {
        protected override void Initialize()
        {
            Context.Strategies.Add(new FeatureServiceBuildStrategy(Container.Resolve<IUserFeatureService>()), UnityBuildStage.PreCreation);
        }
    }
}
