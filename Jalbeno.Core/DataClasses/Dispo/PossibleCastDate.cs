using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// An activity a person of its production's basic cast could be cast for.
    /// </summary>
    public class PossibleCastDate
    {
        public ts_DataPerson Person { get; set; }

        public ts_DataActivity Activity { get; set; }

        public string Description { get; set; }
    }
}
