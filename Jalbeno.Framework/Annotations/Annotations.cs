/*
 * Marker attributes for nullability and implicit use that carry no data or behaviour. The flags
 * passed to UsedImplicitlyAttribute are accepted and dropped.
 */
using System;

namespace Jalbeno.Framework.Annotations
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class NotNullAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
        public UsedImplicitlyAttribute()
        {
        }

        public UsedImplicitlyAttribute(ImplicitUseTargetFlags targetFlags)
        {
        }
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = 1,
        Itself = 1,
        Members = 2,
        /// <summary>
        /// Default and Itself share the value 1, and WithMembers is Itself | Members (1 | 2 = 3).
        /// </summary>
        WithMembers = 3
    }
}
