/*
 * Builds a printable performance list in which each activity of the period occupies two table
 * columns, a cast marker and a person name, and rows are grouped by work area. GetDocument first
 * loads a DepartmentTimePlanManager through LoadData, then hands it to BuildDocument.
 * BuildDocument filters the activity columns, builds a basic cast lookup and writes two header
 * rows. It then calls AddWorkAreaRows for each work area group, which calls FillContractRow once
 * per contracted person. The builder keeps no fields, so every call loads its data anew.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.Collective.DepartmentTimePlan;
using Jalbeno.Collective.Forms.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Properties;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Collective.Forms.PerformanceListReport
{
    [UsedImplicitly]
    public class PerformanceListReportBuilder
    {
        /// <summary>
        /// Department must be set because LoadData reads its owner group without a null check; the
        /// caller rejects a missing department or an empty work area list before this is reached.
        /// </summary>
        public TsDocument GetDocument(Zeitraum period, PerformanceListReportSettings settings)
        {
            DepartmentTimePlanManager data = LoadData(period, settings);
            TsDocument document = BuildDocument(data, settings);
            return document;
        }

        private TsDocument BuildDocument(DepartmentTimePlanManager data, PerformanceListReportSettings settings)
        {
            TsDocument document = new TsDocument {Landscape = settings.IsInLandscape};

            // The header combines the department name with the loaded period printed without a
            // separator argument.
            string headerText = string.Format(Resources.PerformanceListReportBuilder_HeaderText, data.Department.Name, data.Period.PrettyPrint(string.Empty));
            TextElement text = new TextElement(document) { Text = headerText };
            document.Elements.Add(text);

            // A null ActivityTypes list means no filter, but an empty list filters out every
            // activity and leads to the no-data text.
            HashSet<ts_DataActivityType> activityTypeSet = settings.ActivityTypes?.ToHashSet();
            // Days are flattened in order, and columns without an activity (plain period columns)
            // are dropped, so column order follows the day columns.
            List<ActivityOrPeriodCol> activityCols = data.DayCols.SelectMany(d => d.Cols)
                .Where(c => c.Activity != null && (activityTypeSet == null || activityTypeSet.Contains(c.Activity.ActivityType))).ToList();
            // For example, 3 activities give 6 columns: even indexes hold the marker and odd
            // indexes hold the person name.
            int colCount = activityCols.Count * 2; //first x then person name

            #region table with activities 

            // With no activity columns, the document holds only the header and a message, and the
            // basic cast query is skipped.
            if (colCount == 0)
            {
                TextElement noDataText = new TextElement(document) { Text = Resources.PerformanceListReportBuilder_NoDataText };
                document.Elements.Add(noDataText);
                return document;
            }

            // Basic cast is limited to the shown productions, the period, the department's owner
            // group and the persons known to the cast manager, up to understudy position 4.
            var basicCastSoli = new ts_DataBasicCast_C(ts_evt.aktConnection, new BasicCastFilter
            {
                Productions = activityCols.Select(ac => ac.Activity.Production),
                Period = DatePeriod.GetDatePeriodFromDateTimePeriod(data.Period),
                OwnerGroup = data.Department.OwnerGroup,
                Persons = data.CastPerAuffManager.Personen,
                UpToUnderstudyPosition = 4
            });
            basicCastSoli.LoadRoles();
            // The value is true only when every basic cast entry of that person and production is
            // an understudy; a person at position 1 and also at position 2 maps to false and later
            // prints "X".
            var personsBasicCastLookup = GetPersonsBasicCastInformation(basicCastSoli).GroupBy(i => Tuple.Create(i.Person, i.Production)).ToDictionary(
                g => g.Key,
                g => g.All(i => i.IsUnderstudy));

            TableElement table = new TableElement(document, colCount);
            table.Format.Border.SetForAll(TsBorder.TsBorderStyle.Single, System.Drawing.Color.Black, 0.2);
            // Row 0 holds the activity date and row 1 holds start time, activity type and
            // production title, each spanning the two columns of its activity.
            RowElement[] rows = table.AddNewRows(2);

            //Datum rows
            int colIndex = 0;
            foreach (var actCol in activityCols)
            {
                var activity = actCol.Activity;
                table.Cols[colIndex].ColWidth = 7;
                table.Cols[colIndex + 1].ColWidth = 40;
                var cell = rows[0].Cells[colIndex];
                cell.Text = activity.Date.ToString("ddd. dd.MM.");
                cell.ColSpan = 2;

                var cell2 = rows[1].Cells[colIndex];
                cell2.Text = activity.Start.ToString("HH:mm") + " " + activity.ActivityType.ShortPrintName + " " + activity.Production.Title;
                cell2.ColSpan = 2;
                colIndex += 2;
            }

            // Contracts are grouped by work area and the groups are ordered by the work area's
            // Sort value, then by its Name.
            var contractsPerWorkArea = from c in data.CastPerAuffManager.Contracts
                                       group c by c.WorkArea into g
                                       orderby g.Key.Sort, g.Key.Name
                                       select g;
            // The flag becomes true after the first group, so an empty separator row goes before
            // every group except the first.
            bool isFirst = false;
            foreach (var contractGroup in contractsPerWorkArea)
            {
                if (isFirst)
                {
                    table.AddNewRow();
                }
                ts_DataWorkArea workArea = contractGroup.Key;
                AddWorkAreaRows(data, table, colCount, workArea, contractGroup, activityCols, personsBasicCastLookup);
                isFirst = true;
            }

            document.Elements.Add(table);

            #endregion

            return document;
        }

        private static void AddWorkAreaRows(DepartmentTimePlanManager data, TableElement tableElement, int colCount, ts_DataWorkArea workArea, IEnumerable<ts_DataContractDepartment> contracts, List<ActivityOrPeriodCol> activityCols, Dictionary<Tuple<ts_DataPerson, ts_DataProduction>, bool> personsBasicCastLookup)
        {
            // The title row repeats the work area name in every name column and leaves the marker
            // columns empty.
            RowElement workAreaTitleRow = tableElement.AddNewRow();
            for (int j = 0; j < colCount; j += 2)
            {
                workAreaTitleRow.Cells[j + 1].Text = workArea.Name;
            }

            // Within a work area, persons follow the contract Sort value and then last name.
            contracts = contracts.OrderBy(c => c.Sort).ThenBy(c => c.Contract.Person.LastName);
            foreach (var personRowElement in contracts)
            {
                RowElement rowElement = tableElement.AddNewRow();
                FillContractRow(data, activityCols, personRowElement, personsBasicCastLookup, rowElement);
            }
        }

        /// <summary>
        /// Fills one person's row: for each activity, the marker cell comes from the actual cast or
        /// falls back to the basic cast, and the name cell always gets the person name plus any
        /// absence text.
        /// </summary>
        private static void FillContractRow(DepartmentTimePlanManager data, IEnumerable<ActivityOrPeriodCol> activityCols, ts_DataContractDepartment contract, Dictionary<Tuple<ts_DataPerson, ts_DataProduction>, bool> personsBasicCastLookup, RowElement contractRow)
        {
            int colIndex = 0;
            foreach (var actCol in activityCols)
            {
                TextElement cellElement = null;
                var cellCasts = data.CastPerAuffManager.GetCast(actCol.Activity, contract.Contract.Person);
                if (cellCasts != null)
                {
                    cellElement = new TextElement(contractRow.Doc) { Text = "X", IsLine = false };

                    // Styling applies only when no entry is active: if every entry is canceled the
                    // marker is struck out, otherwise it is italic; for example, entries {cover,
                    // canceled} give italic, and any active entry leaves the marker plain.
                    bool allCasterCover = cellCasts.All(c => c.IsCover || c.IsCanceled);
                    bool? allCasterCanceled = allCasterCover ? cellCasts.All(c => c.IsCanceled) : default(bool?);
                    if (allCasterCover)
                    {
                        if (allCasterCanceled == true)
                        {
                            cellElement.Format.Font = new Font(cellElement.Format.Font, FontStyle.Strikeout);
                        }
                        else if (cellCasts.Any(c => c.IsCover))
                        {
                            cellElement.Format.Font = new Font(cellElement.Format.Font, FontStyle.Italic);
                        }
                    }
                }
                else
                {
                    // Without an actual cast, the basic cast decides: "E" for understudy only, "X"
                    // otherwise, and an empty cell when the pair is not in the lookup.
                    var key = Tuple.Create(contract.Contract.Person, actCol.Activity.Production);
                    if (personsBasicCastLookup.TryGetValue(key, out bool isUnderstudy))
                    {
                        cellElement = new TextElement(contractRow.Doc) { Text = isUnderstudy ? "E" : "X", IsLine = false };
                    }
                }

                if (cellElement != null)
                {
                    contractRow.Cells[colIndex].ChildElements.Add(cellElement);
                }

                var cellData = new TsCellSettings();
                // GetAbsentEntry fills cellData with absence texts for this activity and contract;
                // these are appended in parentheses after the name, e.g. name "(" text ")".
                data.GetAbsentEntry(actCol, contract, ref cellData, true);                
                cellElement = new TextElement(contractRow.Doc) { Text = contract.Contract.Person.ToString("NS"), IsLine = false };
                contractRow.Cells[colIndex + 1].ChildElements.Add(cellElement);
                if (cellData.Text != null && cellData.Text.Count > 0)
                {
                    contractRow.Cells[colIndex + 1].ChildElements.Add(new TextElement(contractRow.Doc, "(") { IsLine = false });
                    foreach (var textElement in cellData.Text)
                    {
                        cellElement = new TextElement(contractRow.Doc, textElement.Text) { IsLine = false };
                        if (textElement.Format != null)
                        {
                            // The absence text's own font style is ORed onto the cell's current
                            // style, so bold or italic from the source is kept.
                            var style = cellElement.Format.Font.Style | textElement.Format.Font.GetFontStyle();
                            cellElement.Format.Font = new Font(cellElement.Format.Font, style);
                        }
                        contractRow.Cells[colIndex + 1].ChildElements.Add(cellElement);
                    }
                    contractRow.Cells[colIndex + 1].ChildElements.Add(new TextElement(contractRow.Doc, ")") { IsLine = false });
                }
                colIndex += 2;
            }
        }

        private IEnumerable<PersonsBasicCastInformation> GetPersonsBasicCastInformation(IEnumerable<ts_DataBasicCast> basicCastSoliData)
        {
            // Understudy means a position above 1; position 1 counts as first cast.
            return basicCastSoliData.Select(besetzungStdSoli => new PersonsBasicCastInformation {Person = besetzungStdSoli.Person, Production = besetzungStdSoli.Role.Production, IsUnderstudy = besetzungStdSoli.UnderstudyPosition > 1});
        }

        private DepartmentTimePlanManager LoadData(Zeitraum period, PerformanceListReportSettings settings)
        {
            if (settings.Department.OwnerGroup.Modul != ts_Module.Orchestra)
            {
                Dependency.Resolve<ChorCastViewSettings>();
            }
            else
            {
                Dependency.Resolve<OrchestraCastViewSettings>();
            }

            var colorService = Dependency.Resolve<IColorService>();
            var activityDepartmentInformationService = Dependency.Resolve<IActivityDepartmentInformationService>();
            // Display settings switch on replacements and role notes and switch off bonus, cast
            // notes and cast status; the work areas and activity types from the settings are
            // passed on unchanged.
            var data = new DepartmentTimePlanManager(settings.Department, Dependency.Resolve<ICastService>(), period, null, new CollectivDispositionSettings() { DisplayBonus = false, DisplayReplacements = true, DisplayCastNotes = false, DisplayRoleNotes = true, DisplayCastStatus = false, EnsembleCastDisplayStyle = EnsembleCastDisplayStyle.VisibleGroupsInit }, settings.WorkAreas, false, false, false, true, false, settings.ActivityTypes, null, colorService, activityDepartmentInformationService);
            return data;
        }

        private class PersonsBasicCastInformation
        {
            public ts_DataPerson Person;
            public ts_DataProduction Production;
            public bool IsUnderstudy;
        }

    }

    /// <summary>
    /// Filled from the settings control; a null ActivityTypes list means all activity types are
    /// included.
    /// </summary>
    public class PerformanceListReportSettings
    {
        public ts_DataDepartment Department { get; set; }
        public IList<ts_DataWorkArea> WorkAreas { get; set; }
        public bool IsInLandscape { get; set; }
        public IList<ts_DataActivityType> ActivityTypes { get; set; }
    }
}
