using System.Linq;
using Jalbeno.Collective.DepartmentTimePlan;
using Jalbeno.Core.Documents;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    /// <summary>
    /// Prints the department time plan as its grid shows it: a row per contract, a column per activity (or day without
    /// one), in each cell the roles cast (X without a role) and the person's statuses; written as PDF into the output
    /// folder.
    /// </summary>
    public class DepartmentTimePlanPrinter
    {
        private readonly IDocumentOutputService m_documentOutputService;

        public DepartmentTimePlanPrinter(IDocumentOutputService documentOutputService)
        {
            m_documentOutputService = documentOutputService;
        }

        /// <summary>
        /// Returns the file written.
        /// </summary>
        public string CreateAndShowDocument(DepartmentTimePlanManager manager, EnsembleCastPrintSettings printSettings)
        {
            var document = new TsDocument { Landscape = true };
            var title = manager.Department + " " + manager.Period;
            document.Elements.Add(new TextElement(document, title));
            var cols = manager.DayCols.SelectMany(d => d.Cols).ToList();
            var table = new TableElement(document, cols.Count + 1, 1);
            for (var i = 0; i < cols.Count; i++)
            {
                table.Rows[0].Cells[i + 1].Text = cols[i].Activity?.ToString() ?? cols[i].Period.Start.ToString("d");
            }
            foreach (var contract in manager.CastPerAuffManager.Contracts)
            {
                var row = table.AddRow();
                row.Cells[0].Text = contract.Contract.Person.ToString();
                for (var i = 0; i < cols.Count; i++)
                {
                    var casts = cols[i].Activity == null ? null : manager.CastPerAuffManager.GetCast(cols[i].Activity, contract.Contract.Person);
                    var cellData = new TsCellSettings();
                    manager.GetAbsentEntry(cols[i], contract, ref cellData, true);
                    var texts = (casts ?? Enumerable.Empty<Jalbeno.DataClasses.Dispo.ts_DataCast>()).Select(c => string.IsNullOrEmpty(c.Role?.Name) ? "X" : c.Role.Name)
                        .Concat(cellData.Text?.Select(t => t.Text) ?? Enumerable.Empty<string>());
                    row.Cells[i + 1].Text = string.Join(", ", texts);
                }
            }
            document.Elements.Add(table);
            return m_documentOutputService.SaveDocument(ts_FileTools.FileFormat.PDF, $"{manager.Department} {manager.Period.Start:yyyy-MM-dd}", file => m_documentOutputService.Save(document, file, ts_FileTools.FileFormat.PDF), true, null, false);
        }
    }
}
