/*
 * Marks persons as free on a day and reads per-plan settings. CalculateAbsenceModelsForDate drops
 * the persons cast that day and lets the user pick from the rest. It then replaces the picked
 * persons' absences for that date with a free day and returns their names.
 * GetDailyScheduleSettings reads a global setting keyed by plan id.
 */
using System;
using System.Linq;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Forms.Plan
{
    public class AbsencePlaningViewService : IAbsencePlaningViewService
    {
        private const string SettingsSection = "DailyScheduleAbsencePlaning";

        public string CalculateAbsenceModelsForDate(DateTime date, ts_DataPerson[] persons, bool onlyNewAbsences)
        {
            // PersonIds of the given persons who are in a non-canceled cast on that date.
            var cast = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter { Persons = persons, Period = new Zeitraum(date) })
                .Where(c => !c.Canceled).Select(c => c.PersonId).ToList();
            // Absences of every person on that date, not only of the given ones.
            var absent = new ts_DataQuery().Add("absencedate = {0}", date.Date).Load<ts_DataAbsence>(ts_evt.aktConnection);
            // Example with persons A, B and C, where A is cast and B already has an absence: with
            // onlyNewAbsences set only C remains, otherwise B and C.
            var candidates = persons.Where(p => !cast.Contains(p.PersonId) && !(onlyNewAbsences && absent.Any(a => a.PersonId == p.PersonId))).ToList();
            // With no candidates, no dialog is shown.
            if (candidates.Count == 0)
            {
                return string.Empty;
            }

            var selected = ListSelectionDialog.Select(string.Format(Resources.AbsencePlaningViewService_Caption, date), candidates, true, true);
            // On cancel or an empty pick, nothing is changed.
            if (selected == null || selected.Count == 0)
            {
                return string.Empty;
            }
            foreach (var person in selected)
            {
                // The person's earlier absences on this date are deleted first, so the free day
                // replaces them rather than adding to them.
                absent.Where(a => a.PersonId == person.PersonId).ToList().ForEach(a => a.Delete());
                new ts_DataAbsence { PersonId = person.PersonId, AbsenceDate = date.Date, Kind = Resources.AbsencePlaningViewService_FreeDay }.Save();
            }
            // The names are built by the Add extension from last name and first-name code, and
            // joined with ", ".
            return selected.JoinToString(", ", p => p.LastName.Add(p.FirstNameCode, " ", "."));
        }

        public DailyScheduleAbsencePlaningSettings GetDailyScheduleSettings(int planId)
        {
            // The plan id is the key within the section.
            return ts_DataSetting_C.GetGlobalSetting<DailyScheduleAbsencePlaningSettings>(SettingsSection, planId.ToString());
        }
    }
}
