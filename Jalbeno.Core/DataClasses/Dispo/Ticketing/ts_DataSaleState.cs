/*
 * A sale state that carries only its name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo.Ticketing
{
    public class ts_DataSaleState
    {
        public string Name { get; set; }
    }
}
