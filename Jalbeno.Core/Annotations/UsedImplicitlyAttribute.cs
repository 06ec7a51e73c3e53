/*
 * A marker attribute without members that can be placed on any code element.
 */
using System;

namespace Jalbeno.Core.Annotations
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
