using System;

namespace Jalbeno.Framework.Localization
{
    /// <summary>
    /// Marks code whose texts need localizing.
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
