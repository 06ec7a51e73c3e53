using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// Parts of a fee; GetValue adds up the parts whose flags are set.
    /// </summary>
    [Flags]
    public enum FeeValuePart
    {
        FeeValue = 1,
        Sum = FeeValue,
        SemDirectOeffly = 2,
        SemDirectPrivat = 4,
        AGenturKosten = 8,
        AGenturTax = 16,
        Sozialversicherung = 32,
        Deputatsabgabe = 64,
        FeeGlobalNet = 128,
        RoundedWithoutVat = 256
    }
}
