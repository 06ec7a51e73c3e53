using System;
using System.Linq;
using System.Collections.Generic;
using Jalbeno.Budget.PerformanceBudgetRapport;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Tools.Extensions;

namespace Jalbeno.Budget.WorkforceCostCalculation
{
    public static class WorkforceCostCalculationService
    {
        /// <summary>
        /// Berechnet den Nachtzuschlag einer Perforanz
        /// </summary>
        /// <param name="data">Die Betrachtete LEV</param>
        /// <param name="settings">Die Einstellungen für Nachtzuschlag und die Arbeitskräfte</param>
        /// <returns>Die Nachtzuschlagsumme</returns>
        public static double GetNightAmount(WorkforceCostCalculationModelData data,Tuple<BonusPayment, WorkforceSettings,ts_DataLocation> settings)
        {
            var nightBonusSetting = settings.Item1;
            // The compare window starts at midnight of the performance day. A performance that
            // began the previous evening is measured against the wrong day.
            var comparePeriod = GetComparePeriod(data,nightBonusSetting);
            var fullTimePeriod = GetFullTimePeriod(data, settings);
            //Vollzeitminuten in der nacht
            var fullTimeOverlapMinutes = comparePeriod.OverlapsMinutesWith(fullTimePeriod);
            // If no full-time minutes fall in the night window, the reduced window is not checked
            // either. The reduced period starts at the same point and normally ends earlier, so it
            // can still overlap the night window.
            if (fullTimeOverlapMinutes==0)
            {
                return 0d;
            }
            // Minuten im reduzierten Zeitraum
            var reducedPeriod = GetReducedPeriod(data,settings);
            var reducedMinutes = 0;
            if (reducedPeriod != null)
            {
                // The reduced period runs from the crew start (performance start minus the pre
                // offset) to the end of the first break. Reduced-shift workers are counted only up
                // to that point.
                reducedMinutes = comparePeriod.OverlapsMinutesWith((Zeitraum)reducedPeriod);
            }
            var nightDuration =
                //Vollzeit
                GetFulltimeWorkerCount(data, new Tuple<ts_DataLocation, WorkforceSettings>(settings.Item3, settings.Item2)) *
                Rounding.RoundMinutesToHours(fullTimeOverlapMinutes, 15, Round.Up) 
                +  //Teilzeit
                GetBreakWorkerCount(data, new Tuple<ts_DataLocation, WorkforceSettings>(settings.Item3, settings.Item2)) *
                Rounding.RoundMinutesToHours(reducedMinutes, 15, Round.Up);
            return nightDuration * settings.Item1.HourlyBonusValue;
        }

        /// <summary>
        /// Gibt den reducierten Zeitraum der Anfahrt 
        /// MitarbeiterStart bis
        /// NurPauseStart + PauseDauer  
        /// </summary>
        /// <param name="data">Die Betrachtete LEV</param>
        /// <param name="settings">Die Einstellungen für Nachtzuschlag und die Arbeitskräfte</param>
        /// <returns>Reduzierter Zeitraum der Anfahrt</returns>
        public static Zeitraum? GetReducedPeriod(WorkforceCostCalculationModelData data, 
            Tuple<BonusPayment, WorkforceSettings, ts_DataLocation> settings)
        {
            // Without a first break there is no reduced shift, and callers treat null as zero
            // reduced minutes.
            int? breakDuration = data.FirstBreakDuration;
            if (!breakDuration.HasValue)
            {
                return null;
            }
            var start = data.Start.AddMinutes(new int?(-settings.Item2.PrePerformanceOffsetMinutes).Value);
            // FirstBreakStart.Value throws if a break duration is set without a break start.
            var end = data.FirstBreakStart.Value.AddMinutes(breakDuration.Value);
            return new Zeitraum(start, end);
        }
        /// <summary>
        /// Gibt den vollen Zeitraum der Anfahrt 
        /// MitarbeiterStart bis
        /// MitarbeiterEnde
        /// </summary>
        /// <param name="data">Die Betrachtete LEV</param>
        /// <param name="settings">Die Einstellungen für Nachtzuschlag und die Arbeitskräfte</param>
        /// <returns>Voller Zeitraum der Anfahrt</returns>
        public static Zeitraum GetFullTimePeriod(WorkforceCostCalculationModelData data, 
            Tuple<BonusPayment, WorkforceSettings, ts_DataLocation> settings)
        {
            var start = data.Start.AddMinutes(new int?(-settings.Item2.PrePerformanceOffsetMinutes).Value);
            var end = data.End.AddMinutes(settings.Item2.PastPerformanceOffsetMinutes);
            return new Zeitraum(start, end);
        }
        /// <summary>
        /// Gibt den Zeitraum an innerhalb dessen der Zeitabhängige Zuschlag angerechnet wird 
        /// z.b. Vom Datum bis DatumZusatz
        /// </summary>
        /// <param name="timeDependantSetting">Zeitabhängiger Zuschlag</param>
        /// <returns>Der Berechnungszeitraum</returns>
        public static Zeitraum GetComparePeriod(WorkforceCostCalculationModelData data , BonusPayment timeDependantSetting)
        {
            return new Zeitraum(data.Start.Date , timeDependantSetting.NightTimeRange);
        }
        /// <summary>
        /// Berechnet den Sonntagzuschlag einer Perforanz
        /// </summary>
        /// <param name="data">Die Betrachtete LEV</param>
        /// <param name="settings">Die Einstellungen für Nachtzuschlag und die Arbeitskräfte</param>
        /// <returns>Die Sonntagszuschlagsumme</returns>
        public static double GetSundayAmount(WorkforceCostCalculationModelData data, 
            Tuple<BonusPayment, WorkforceSettings, ts_DataLocation> settings)
        {
            // wenn heute nicht Sonntag ist gibt es keine Zuschläge
            if (data.Start.Date.DayOfWeek != DayOfWeek.Sunday)
            {
                return(0d);
            }
            var tplSetting= new Tuple<ts_DataLocation, WorkforceSettings>(settings.Item3 ,settings.Item2);
            // The whole attendance time earns the surcharge, not just the part that falls on the
            // Sunday.
            var sundayDuration =
                //Teilzeit
                GetReducedAttendanceDuration(tplSetting, data)
                * GetBreakWorkerCount(data, tplSetting)
                //Vollzeit 
                + GetFulltimeAttendanceDuration(tplSetting, data)
                * GetFulltimeWorkerCount(data, tplSetting);
            return sundayDuration * settings.Item1.HourlyBonusValue;
        }
        /// <summary>
        /// Berechnet den Feiertagszuschlag einer Perforanz
        /// </summary>
        /// <param name="data">Die Betrachtete LEV</param>
        /// <param name="settings">Die Einstellungen für den Feiertagszuschlag und die Arbeitskräfte</param>
        /// <returns>Die Feiertagszuschlagsumme</returns>
        public static double GetHolidayAmount(WorkforceCostCalculationModelData data, 
            Tuple<BonusPayment, WorkforceSettings, ts_DataLocation> settings)
        {
            // The holiday check uses only the start date against the cached holiday table, in the
            // same way as the Sunday check.
            if (!ts_evt.BasicCache.Holidays.ContainsKey(data.Start.Date))
            {
                return (0d);
            }
            var tplSetting = new Tuple<ts_DataLocation, WorkforceSettings>(settings.Item3, settings.Item2);
            var holidayDuration =
                //Teilzeit
                GetReducedAttendanceDuration(tplSetting, data) 
                * GetBreakWorkerCount(data, tplSetting)
                //Vollzeit 
                + GetFulltimeAttendanceDuration(tplSetting, data) 
                * GetFulltimeWorkerCount(data, tplSetting);
            return holidayDuration * settings.Item1.HourlyBonusValue;
        }
        /// <summary>
        /// Gibt die Anzahl der vorgesehenen Vollzeit- Mitarbeiter für die Arbeitskraft in einer 
        /// bestimmte LEV unter berücksichtigung des Monats zurück
        /// </summary>
        /// <param name="current">Die betrachtete LEV</param>
        /// <param name="setting">Einstellungen für die Arbeitskraft</param>
        /// <returns>Die Anzahl der Vollzeit-Mitarbeiter</returns>
        public static int GetFulltimeWorkerCount(WorkforceCostCalculationModelData current, 
            Tuple<ts_DataLocation, WorkforceSettings> setting)
        {
            const int standardCount = 0;
            // Counts apply only to the stage the settings belong to. For any other stage the count
            // is zero, so every cost for that stage is zero.
            if (!Equals(current.Stage, setting.Item1))
            {
                return standardCount;
            }
            // A month-specific count overrides the default count. If several entries include the
            // start date, the first one in array order wins.
            if (setting.Item2.DifferentMonthCounts == null 
                || !setting.Item2.DifferentMonthCounts
                .Any(n => n.Includes(current.Start)))
            {
                return setting.Item2.Count;
            }
            return setting.Item2.DifferentMonthCounts
                .First(n => n.Includes(current.Start)).Count;
        }
        /// <summary>
        /// Gibt die Anzahl der vorgesehenen Teilzeit- Mitarbeiter für die Arbeitskraft in einer 
        /// bestimmte LEV unter berücksichtigung des Monats zurück
        /// </summary>
        /// <param name="current">Die betrachtete LEV</param>
        /// <param name="setting">Einstellungen für die Arbeitskraft</param>
        /// <returns>Die Anzahl der Teilzeit-Mitarbeiter</returns>
        public static int GetBreakWorkerCount(WorkforceCostCalculationModelData current, 
            Tuple<ts_DataLocation, WorkforceSettings> setting)
        {
            const int standardCount = 0;
            if (!Equals(current.Stage, setting.Item1))
            {
                return standardCount;
            }
            if (setting.Item2.DifferentMonthCounts == null 
                || !setting.Item2.DifferentMonthCounts
                .Any(n => n.Includes(current.Start)))
            {
                return setting.Item2.ReducedCount;
            }
            return setting.Item2.DifferentMonthCounts.First(n => n.Includes(current.Start)).ReducedCount;
        }

        /// <summary>
        /// Gibt die Einstellung für eine Spalte aus dem Grid im Budget abhängig vom aktuellen CalculationModell zurück
        /// </summary>
        /// <param name="columnSetting">Werte aus dem Grid</param>
        /// <param name="current">Das CalculationModell</param>
        /// <returns>Die unterstellten Einstellungen</returns>
        public static Tuple<ts_DataLocation, WorkforceSettings> GetSettingFromColumnSetting(object columnSetting, WorkforceCostCalculationModelData current)
        {
            Tuple<ts_DataLocation, WorkforceSettings> setting = null;
            if (current != null)
            {
                // A grouped grid column holds settings for several stages, and the one matching
                // the current stage is picked. A direct tuple is used as it is, regardless of
                // current, and can override the grouped result.
                if (columnSetting is IGrouping<string, Tuple<WorkforceSettings, StageCalculationSettings>> groupSettings)
                {
                    var gS = groupSettings.FirstOrDefault(
                        s => s.Item2.StageId == current.Stage.LocationId);
                    if (gS != null)
                    {
                        setting = new Tuple<ts_DataLocation, WorkforceSettings>(
                            gS.Item2.Stage, gS.Item1);
                    }
                }
            }
            if (columnSetting is Tuple<ts_DataLocation, WorkforceSettings> tplSetting)
            {
                setting = tplSetting;
            }
            return setting;
        }

        /// <summary>
        /// Gibt die Aufwandssumme die die Vollzeitmitarbeiter im Aufwand 
        /// (also PrePerformanceOffsetMinutes + PastPerformanceOffsetMinutes + Verantwortungszeit in der Leistung) 
        /// zurück
        /// </summary>
        /// <param name="setting">Die verwendeten Einstellungen</param>
        /// <param name="current">Die betrachtete LEV</param>
        /// <returns>Die Vollzeit-Aufwandssumme</returns>
        public static double GetFulltimeAmount(Tuple<ts_DataLocation, WorkforceSettings> setting, 
            WorkforceCostCalculationModelData current)
        {
            var duration = GetFulltimeAttendanceDuration(setting, current);
            var basicAmount = GetBasicAmount(current, setting);
            var workerCount = GetFulltimeWorkerCount(current, setting);
            return basicAmount * duration * workerCount;
        }
        /// <summary>
        /// Gibt die Dauer des Vollzeitaufwand zurück (also PrePerformanceOffsetMinutes + PastPerformanceOffsetMinutes + Verantwortungszeit in der Leistung) 
        /// zurück, wenn es sich um die erste Stage in einem LEV handelt.
        /// </summary>
        /// <param name="setting">Die verwendeten Einstellungen</param>
        /// <param name="data">Die betrachtete LEV</param>
        /// <returns>Die Dauer des Vollzeitaufwand</returns>
        public static double GetFulltimeAttendanceDuration(Tuple<ts_DataLocation, WorkforceSettings> setting, WorkforceCostCalculationModelData data)
        {
            const double standardDuration = 0d;
            if (!Equals(data.Stage, setting.Item1))
            {
                return standardDuration;
            }
            // Example: pre offset 60, post offset 30 and duration 125 give 215 minutes, which
            // rounds up to 3.75 hours.
            return Rounding.RoundMinutesToHours(setting.Item2.PrePerformanceOffsetMinutes + 
                                                setting.Item2.PastPerformanceOffsetMinutes + 
                                                data.Duration ,15,Round.Up);
        }

        /// <summary>
        /// Gibt die Aufwandsdauer der Teilzeitmitarbeiter 
        /// (also PrePerformanceOffsetMinutes + Verantwortungszeit in der Leistung hinzugefügt der Anfahrtszeit bis zur Pause) 
        /// zurück, 
        /// wenn es sich um die erste Stage in einem LEV handelt.
        /// </summary>
        /// <param name="setting">Die verwendeten Einstellungen</param>
        /// <param name="data">Die betrachtete LEV</param>
        /// <returns>Die Dauer des Teilzeitaufwandes</returns>
        public static double GetReducedAttendanceDuration(Tuple<ts_DataLocation, WorkforceSettings> setting, WorkforceCostCalculationModelData data)
        {
            
            // The reduced duration is counted only with a first break. Otherwise reduced-shift
            // workers cost nothing.
            if(Equals(data.Stage, setting.Item1) && data.FirstBreakDuration != null)
                return Rounding.RoundMinutesToHours(setting.Item2.PrePerformanceOffsetMinutes + GetReducedDurationMinutes(data), 15, Round.Up);

            return 0d;
        }
        /// <summary>
        /// Berechnet die Zeit in Minuten, die für den reduzierten Aufwand angesetzt wird 
        /// </summary>
        /// <param name="data">Die betrachtete LEV</param>
        /// <returns>Die Minuten des reduzierten Aufwandes</returns>
        public static int GetReducedDurationMinutes(WorkforceCostCalculationModelData data)
        {
            // Minutes run from the performance start, not the crew start, to the end of the first
            // break. The pre offset is added by the caller. Example: break at 20:40 after a 19:30
            // start, lasting 20 minutes, gives 90 minutes.
            var output = data.FirstBreakStart != null
                ? (data.FirstBreakStart.Value - data.Start).TotalMinutes + data.FirstBreakDuration.Value
                : 0d;
            // The cast truncates fractional minutes toward zero.
            return (int)output;
        }
        /// <summary>
        /// Gibt Grundlohn cents für die Einstellung der aktuellen Stage zurück
        /// </summary>
        /// <param name="current">Betrachtete LEV</param>
        /// <param name="setting">Einstellungen</param>
        /// <returns>Der Grundlohn</returns>
        public static double GetBasicAmount(WorkforceCostCalculationModelData current, Tuple<ts_DataLocation, WorkforceSettings> setting)
        {
            // The base rate can depend on the date, so the performance start is passed along.
            return setting.Item2.GetBasicAmount(current.Start);
        }

        /// <summary>
        /// Gibt die Aufwandssumme die die Teilzeitmitarbeiter im Aufwand 
        /// (also PrePerformanceOffsetMinutes + Verantwortungszeit in der Leistung + Anfahrtszeit bis zur Pause) 
        /// zurück
        /// </summary>
        /// <param name="setting">Die verwendeten Einstellungen</param>
        /// <param name="current">Die betrachtete LEV</param>
        /// <returns>Die Teilzeit-Aufwandssumme</returns>
        public static double GetBreakAmount(Tuple<ts_DataLocation, WorkforceSettings> setting, WorkforceCostCalculationModelData current)
        {
            var duration = GetReducedAttendanceDuration(setting, current);
            var basicAmount = GetBasicAmount(current, setting);
            var workerCount = GetBreakWorkerCount(current, setting);
            return basicAmount * duration * workerCount;
        }

        public static double GetBonusAmount(WorkforceCostCalculationModelData data, 
            Tuple<BonusPayment, WorkforceSettings, ts_DataLocation> settings)
        {
            // An unknown bonus type throws rather than counting as zero.
            switch (settings.Item1.BonusType)
            {
                case BonusPaymentType.Holiday:
                    return GetHolidayAmount(data, settings);
                case BonusPaymentType.Sunday:
                    return GetSundayAmount(data, settings);
                case BonusPaymentType.Night:
                    return GetNightAmount(data, settings);
                case BonusPaymentType.Fix:
                    return GetFixAmmount(data, settings);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        public static double GetFixAmmount(WorkforceCostCalculationModelData data,
            Tuple<BonusPayment, WorkforceSettings, ts_DataLocation> settings)
        {
            var bonusPayment = settings.Item1;
            var tplSetting= new Tuple<ts_DataLocation, WorkforceSettings>(settings.Item3 ,settings.Item2);
            double output = 0.0;
            var fullDuration = GetFulltimeAttendanceDuration(tplSetting, data);
           var breakDuration = GetReducedAttendanceDuration(tplSetting,data);

            // The fixed payment applies per shift kind only when attendance, in rounded hours, is
            // below FixDuration. Both kinds use the same fixed amount per worker.
            if (fullDuration < bonusPayment.FixDuration)
            {
                var fulltimeAmount = settings.Item2.GeneralWorkforce.GetFixAmount(data.Start);
                output += GetFulltimeWorkerCount(data, tplSetting) * fulltimeAmount;
            }

            // A performance without a break has a reduced duration of 0. This check therefore
            // passes whenever FixDuration is positive, but the zero reduced-shift count keeps the
            // added amount at zero only when ReducedCount is zero.
            if (breakDuration < bonusPayment.FixDuration)
            {
                var breakAmount = settings.Item2.GeneralWorkforce.GetFixAmount(data.Start);
                output += GetBreakWorkerCount(data, tplSetting) * breakAmount;
            }

            return output;
        }

        public static void CalculateWorkforceCosts(IPerformanceBudgetRow performanceBudgetRow, StageCalculationSettings[] workforceStageSettings)
        {
            // Only performance rows get costs. Other row kinds, and stages without settings, keep
            // their existing WorkForceDic.
            if (performanceBudgetRow is PerformancesBg performanceRow)
            {

                var workforcedata = new WorkforceCostCalculationModelData(performanceRow.Activity);
                var workforceStageSetting = workforceStageSettings.FirstOrDefault(m=> m.StageId == workforcedata.Stage.LocationId);
                if (workforceStageSetting == null)
                    return;

                Dictionary<Tuple<string, tsWorkForceCalculationType>, double> workforcetempdic = new Dictionary<Tuple<string, tsWorkForceCalculationType>, double>();

                foreach (var workforceSetting in workforceStageSetting.Workforces)
                {
                    // Workforces without a general workforce are skipped. Their name and fixed
                    // amount come from it.
                    if (workforceSetting.GeneralWorkforce == null)
                        continue;

                    var tuple = new Tuple<ts_DataLocation, WorkforceSettings>(workforcedata.Stage, workforceSetting);

                    // Each figure is rounded to two decimals away from zero before it is stored
                    // and summed, so the Total is the sum of the rounded parts, not the rounded
                    // sum of the raw values.
                    var workforceValues = Math.Round(GetFulltimeAmount(tuple, workforcedata),2,MidpointRounding.AwayFromZero);
                    var breakValues = Math.Round(GetBreakAmount(tuple, workforcedata), 2, MidpointRounding.AwayFromZero);
                    // Only the largest single time-dependent surcharge is used, not the sum of all
                    // of them. A Sunday night on a holiday pays the highest of night, Sunday and
                    // holiday, not all three.
                    var bonusValue = Math.Round(GetBonusAmountMax(tuple, workforcedata), 2, MidpointRounding.AwayFromZero);
                    // A fixed bonus is kept out of the surcharge maximum and handled on its own
                    // here.
                    var fixBonus = workforceSetting.BonusPayment?.FirstOrDefault(n=>n.BonusType == BonusPaymentType.Fix);
                    double fixValue = 0;
                    string workerName = workforceSetting.GeneralWorkforce.Name;
                    if (fixBonus != null)
                    {
                        fixValue = Math.Round(GetFixAmmount(workforcedata, new Tuple<BonusPayment, WorkforceSettings, ts_DataLocation>
                        ( fixBonus , workforceSetting, workforcedata.Stage)),2,MidpointRounding.AwayFromZero);
                        // Dictionary.Add throws on a duplicate key. Two workforces on the same
                        // stage with the same GeneralWorkforce name make the whole row fail.
                        workforcetempdic.Add(new Tuple<string, tsWorkForceCalculationType>(workerName, tsWorkForceCalculationType.Fix), fixValue);
                        // When attendance is shorter than FixDuration, the fixed payment replaces
                        // base pay. The full-time and reduced figures are zeroed separately,
                        // matching the two checks in GetFixAmmount.
                        if (GetFulltimeAttendanceDuration(tuple, workforcedata) < fixBonus.FixDuration)
                        {
                            workforceValues = 0;
                        }
                        if (GetReducedAttendanceDuration(tuple, workforcedata) < fixBonus.FixDuration)
                        {
                            breakValues = 0;
                        }
                    }
                    workforcetempdic.Add(new Tuple<string, tsWorkForceCalculationType>
                        (workerName, tsWorkForceCalculationType.Break), breakValues);
                    workforcetempdic.Add(new Tuple<string, tsWorkForceCalculationType>
                        (workerName,tsWorkForceCalculationType.Full), workforceValues);
                    workforcetempdic.Add(new Tuple<string, tsWorkForceCalculationType>
                        (workerName, tsWorkForceCalculationType.Bonus), bonusValue);
                    // Total equals Full plus Break plus Bonus plus Fix, using the values after any
                    // zeroing by the fixed-payment rule.
                    workforcetempdic.Add(new Tuple<string, tsWorkForceCalculationType>
                        (workerName, tsWorkForceCalculationType.Total), workforceValues + breakValues + bonusValue + fixValue);
                }
                // The dictionary is swapped in whole only after every workforce has been
                // calculated, so an exception leaves the previous totals in place.
                performanceRow.WorkForceDic = workforcetempdic;
            }
        }
        /// <summary>
        /// Adds up all non-fixed surcharges, unlike GetBonusAmountMax, which keeps only the
        /// largest. Row costs use the maximum.
        /// </summary>
        private static double GetBonusAmountSum(Tuple<ts_DataLocation, WorkforceSettings> tuple, WorkforceCostCalculationModelData currentCalculationModelData)
        {
            double output = 0;

            if (tuple.Item2?.BonusPayment?.Length > 0)
            {
                foreach (var bonusPaymentSetting in tuple.Item2.BonusPayment)
                {
                    if (bonusPaymentSetting.BonusType != BonusPaymentType.Fix)
                    {
                        output += GetBonusAmount(currentCalculationModelData,
                            new Tuple<BonusPayment, WorkforceSettings, ts_DataLocation>(bonusPaymentSetting, tuple.Item2, tuple.Item1));
                    }
                }
            }

            return output;
        }
        /// <summary>
        /// A null or empty bonus list gives 0, and fixed bonuses never count toward the maximum.
        /// </summary>
        private static double GetBonusAmountMax(Tuple<ts_DataLocation, WorkforceSettings> tuple, WorkforceCostCalculationModelData currentCalculationModelData)
        {
            double output = 0;

            if (tuple.Item2?.BonusPayment?.Length > 0)
            {
                foreach (var bonusPaymentSetting in tuple.Item2.BonusPayment)
                {
                    if (bonusPaymentSetting.BonusType != BonusPaymentType.Fix)
                    {
                        output = Math.Max(output,GetBonusAmount(currentCalculationModelData,
                            new Tuple<BonusPayment, WorkforceSettings, ts_DataLocation>(bonusPaymentSetting, tuple.Item2, tuple.Item1)));
                    }
                }
            }

            return output;
        }
    }
}
