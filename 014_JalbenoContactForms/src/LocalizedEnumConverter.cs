/*
 * Ties the shared resource-based enum converter to this assembly's resource manager for the given
 * enum type.
 */
using System;
using Jalbeno.Contact.Forms.Properties;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Contact.Forms;

internal class LocalizedEnumConverter : ResourceEnumConverter
{
    public LocalizedEnumConverter(Type t) : base(t, Resources.ResourceManager)
    {
    }
}
