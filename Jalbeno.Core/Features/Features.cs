using System;
using System.Collections.Generic;
using Jalbeno.DataClasses;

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

    /// <summary>
    /// A part of the program that can be switched on and off.
    /// </summary>
    public interface IFeature
    {
        string Id { get; }
        string Name { get; }
        string Category { get; }
        string Description { get; }
        bool IsAvailableByDefault { get; }
    }

    /// <summary>
    /// The features the modules registered.
    /// </summary>
    public interface IFeatureService
    {
        void Register(IFeature feature);

        IFeature GetFeature(string featureId);
    }

    public class FeatureService : IFeatureService
    {
        private readonly Dictionary<string, IFeature> m_features = new Dictionary<string, IFeature>(StringComparer.OrdinalIgnoreCase);

        public void Register(IFeature feature)
        {
            m_features[feature.Id] = feature;
        }

        public IFeature GetFeature(string featureId)
        {
            return m_features.TryGetValue(featureId, out var feature) ? feature : null;
        }
    }

    public interface IUserFeatureService
    {
        bool IsAvailable(string featureId);
    }

    /// <summary>
    /// A feature is on as the global setting "Features/&lt;id&gt;" says, else as the feature says by default; a feature
    /// that no module registered is off.
    /// </summary>
    public class UserFeatureService : IUserFeatureService
    {
        private readonly IFeatureService m_featureService;

        public UserFeatureService(IFeatureService featureService)
        {
            m_featureService = featureService;
        }

        public bool IsAvailable(string featureId)
        {
            var feature = m_featureService.GetFeature(featureId);
            return feature != null && ts_DataSetting_C.GetGlobalSetting("Features", featureId, feature.IsAvailableByDefault);
        }
    }
}
