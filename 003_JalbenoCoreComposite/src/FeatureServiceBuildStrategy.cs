namespace Jalbeno.Core.Composite
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using Jalbeno.Core.Features;
    using Jalbeno.Framework.Annotations;

    using global::Unity.Builder;
    using global::Unity.Strategies;

    /// <summary>
    /// Unity strategy that cancels resolution of a service interface when the user lacks a feature
    /// it is tagged with, leaving the resolve result null.
    /// </summary>
    public class FeatureServiceBuildStrategy : BuilderStrategy
        {
            private readonly IUserFeatureService m_userFeatureService;

            public FeatureServiceBuildStrategy(IUserFeatureService userFeatureService)
            {
                this.m_userFeatureService = userFeatureService;
            }

            public override void PreBuildUp(ref BuilderContext context)
            {
                Type buildType = context.RegistrationType;

                // Only service (interface) elements
                if(!buildType.IsInterface)
                    return;

                List<FeatureInfoAttribute> typeFeatureIdAttributes = buildType.GetCustomAttributes<FeatureInfoAttribute>().ToList();
                // A type may carry several FeatureInfo attributes; one naming this exact interface
                // wins over a general one with no interface type.
                string featureId = GetFeatureIdFromFeatureInfoAttribute(typeFeatureIdAttributes, buildType);

                // Check if we have a FeatureInfo attribute and if so set the resolved object to null and builder complete when not available
                if(!string.IsNullOrEmpty(featureId) && !this.m_userFeatureService.IsAvailable(featureId))
                {
                    // The given type does not have the features needed, cancel the resolve request here
                    context.Existing = null;
                    // Marking the build complete stops later strategies, so no instance is created
                    // and the caller receives null.
                    context.BuildComplete = true;

                    // Returning here skips the FeatureReference check, which is only needed when
                    // the primary feature is available.
                    return;
                }

                // Check FeatureReference attributes
                bool areFeatureReferenceAvailable = !buildType.GetCustomAttributes<FeatureReferenceAttribute>()
                    .ToList()
                    .Any(attribute => !this.m_userFeatureService.IsAvailable(attribute.FeatureId ));

                // Every referenced feature must be available; a single missing one cancels the
                // build. No references means the check passes.
                if(!areFeatureReferenceAvailable)
                {
                    // The given type does not have the features needed, cancel the resolve request here
                    context.Existing = null;
                    context.BuildComplete = true;
                }
            }

            [CanBeNull]
            private static string GetFeatureIdFromFeatureInfoAttribute(IList<FeatureInfoAttribute> attributes, Type buildType)
            {
                if(attributes.Count == 0)
                    return null;

                // Example: attributes for IA and for null, building IA, picks the IA one; building
                // IB picks the null one.
                FeatureInfoAttribute featureInfo = attributes.FirstOrDefault(f => f.FeatureInterfaceType == buildType) ??
                                                   attributes.FirstOrDefault(f => f.FeatureInterfaceType == null);

                // Attributes that only name other interfaces count as no feature for this type.
                if(featureInfo == null)
                    return null;

                return featureInfo.FeatureId;
            }
        }
}
