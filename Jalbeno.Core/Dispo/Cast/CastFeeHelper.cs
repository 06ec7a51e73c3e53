/*
 * Holds a period, a list of persons and a calculation switch, all read-only and set once by the
 * constructor; the class does no work itself, so whatever reads the properties decides what they
 * mean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// The period and persons the fees of uncast roles are estimated for.
    /// </summary>
    public class CastFeeHelper
    {
        /// <summary>
        /// Arguments are stored as given: null is not rejected, and the caller's list is kept by
        /// reference.
        /// </summary>
        public CastFeeHelper(Zeitraum period, IList<ts_DataPerson> persons, bool withCalculation)
        {
            Period = period;
            Persons = persons;
            WithCalculation = withCalculation;
        }

        public Zeitraum Period { get; }

        public IList<ts_DataPerson> Persons { get; }

        public bool WithCalculation { get; }
    }
}
