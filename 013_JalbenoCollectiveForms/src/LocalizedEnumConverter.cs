/*
 * Enum converter that takes its texts from this assembly's resource strings.
 */
using System;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Collective.Forms {
    class LocalizedEnumConverter : ResourceEnumConverter {
        public LocalizedEnumConverter(Type t)
            : base(t, Properties.Resources.ResourceManager) {
        }
    }
}
