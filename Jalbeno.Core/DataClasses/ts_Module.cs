/*
 * Program areas as bit flags in a long, one bit for each of the 26 areas, bits 0 to 25, so a
 * user's areas combine with | and are checked with HasFlag or &. None has no bit. Since the values
 * are bits, a new area needs the next free bit, up to bit 63.
 */
using System;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// The program's areas; a set of them is assigned to a user.
    /// </summary>
    [Flags]
    public enum ts_Module : long
    {
        None = 0,
        Allgemein = 1L << 0,
        Allgemeines = 1L << 1,
        Kontakt = 1L << 2,
        Dispo = 1L << 3,
        Spielbetrieb = 1L << 4,
        Produktion = 1L << 5,
        Contracts = 1L << 6,
        Abrechnungen = 1L << 7,
        Abruf = 1L << 8,
        Department = 1L << 9,
        Dienstplanung = 1L << 10,
        Personaleinsatzplanung = 1L << 11,
        Personalwirtschaft = 1L << 12,
        PER = 1L << 13,
        Shiftplan = 1L << 14,
        Schedule = 1L << 15,
        Collective = 1L << 16,
        Ensemble = 1L << 17,
        Orchestra = 1L << 18,
        Guest = 1L << 19,
        Library = 1L << 20,
        Maske = 1L << 21,
        MaterialPlanung = 1L << 22,
        ProductionOfferingBudget = 1L << 23,
        RolePlanningTher = 1L << 24,
        CatchTheTreasure = 1L << 25
    }
}
