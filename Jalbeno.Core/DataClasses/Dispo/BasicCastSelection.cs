/*
 * Selects which basic casts BasicCastFilter takes: all, or IosBasicCasts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    public enum BasicCastSelection
    {
        AllBasicCasts,
        IosBasicCasts
    }
}
