using System;

namespace Jalbeno.Framework.Annotations
{
    /// <summary>
    /// The text of the member is shown to users and is to be translated.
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
