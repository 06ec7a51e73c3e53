/*
 * A plain holder of a variant code, with no other members.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataVariant
    {
        public string Code { get; set; }
    }
}
