/*
 * Ties the framework's localized category, description and display-name attributes and its enum
 * converter to this assembly's Properties.Resources.ResourceManager. Each constructor passes its
 * string key, or its type for the converter, to the base class together with that resource
 * manager.
 */
using System;
using Jalbeno.Framework;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Budget
{
    public class LocalizedCategoryAttribute : LocalizedCategoryAttributeBase
    {
        public LocalizedCategoryAttribute(string value) : base(value, Properties.Resources.ResourceManager) { }
    }

    public class LocalizedDescriptionAttribute : LocalizedDescriptionAttributeBase
    {
        public LocalizedDescriptionAttribute(string path) : base(path, Properties.Resources.ResourceManager) { }
    }

    public class LocalizedDisplayNameAttribute : LocalizedDisplayNameAttributeBase
    {
        public LocalizedDisplayNameAttribute(string path) : base(path, Properties.Resources.ResourceManager) { }
    }

    /// <summary>
    /// Unlike the public attributes, this converter is internal; it forwards the type t unchanged.
    /// </summary>
    class LocalizedEnumConverter : ResourceEnumConverter
    {
        public LocalizedEnumConverter(Type t) : base(t, Properties.Resources.ResourceManager) { }
    }


}
