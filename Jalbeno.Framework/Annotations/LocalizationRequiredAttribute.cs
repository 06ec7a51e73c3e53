using System;

namespace Jalbeno.Framework.Annotations
{
    /// <summary>
    /// Marks a member whose text is shown to users and so comes from translated resources.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        public LocalizationRequiredAttribute(bool required = true)
        {
            Required = required;
        }

        public bool Required { get; }
    }
}
