using System;

namespace Jalbeno.Core.Features
{
    /// <summary>
    /// Marks a service as belonging to a feature; FeatureInterfaceType narrows it to one of the type's interfaces.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    public sealed class FeatureInfoAttribute : Attribute
    {
        public FeatureInfoAttribute(string featureId, Type featureInterfaceType = null)
        {
            FeatureId = featureId;
            FeatureInterfaceType = featureInterfaceType;
        }

        public string FeatureId { get; }
        public Type FeatureInterfaceType { get; }
    }

    /// <summary>
    /// Marks a service as needing another feature.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    public sealed class FeatureReferenceAttribute : Attribute
    {
        public FeatureReferenceAttribute(string featureId)
        {
            FeatureId = featureId;
        }

        public string FeatureId { get; }
    }

    public interface IFeatureService
    {
    }

    public class FeatureService : IFeatureService
    {
    }

    public interface IUserFeatureService
    {
        bool IsAvailable(string featureId);
    }

    public class UserFeatureService : IUserFeatureService
    {
        public bool IsAvailable(string featureId) => true;
    }
}
