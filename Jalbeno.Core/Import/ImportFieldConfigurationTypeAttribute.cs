using System;

namespace Jalbeno.Core.Import
{
    /// <summary>
    /// Names the type of the configuration an import field takes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ImportFieldConfigurationTypeAttribute : Attribute
    {
        public ImportFieldConfigurationTypeAttribute(Type configurationType)
        {
            ConfigurationType = configurationType;
        }

        public Type ConfigurationType { get; }
    }
}
