/*
 * Builds a document for a plan and a person filter: a title, then a table with one column per plan
 * column. Each plan column is matched by reflection to a public ts_DataPerson property, ignoring
 * case, before any row is built. The header row holds the property or column name, and each loaded
 * person adds a row of property values. ProgressChanged fires after every row.
 */
using System;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Forms.Classes;
using Jalbeno.Framework.Document;

namespace Jalbeno.Kontakt.Addressplan
{
    /// <summary>
    /// Builds the address list: a title and a table with the plan's columns, one row per person.
    /// </summary>
    public class AddressPlanGenerator
    {
        public event EventHandler<StatusChangedEventArgs> ProgressChanged;

        public TsDocument CreateDocument(PlanFilter planFilter, PersonFilter personFilter)
        {
            var document = new TsDocument();
            var columns = planFilter.Plan.GetColumns();
            // A column with no matching property gives null here. Its header then keeps the plain
            // column text and its cells stay null, so an unknown column does not stop the table.
            var properties = columns.Select(c => typeof(ts_DataPerson).GetProperty(c, System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)).ToArray();
            document.Elements.Add(new TextElement(document, planFilter.Title ?? planFilter.Plan.Name));

            var persons = personFilter.LoadPersons(ts_evt.aktConnection);
            var table = new TableElement(document, columns.Length, 1);
            for (int c = 0; c < columns.Length; c++)
            {
                table.Rows[0].Cells[c].Text = properties[c]?.Name ?? columns[c];
            }
            for (int i = 0; i < persons.Count; i++)
            {
                var row = table.AddRow();
                for (int c = 0; c < columns.Length; c++)
                {
                    row.Cells[c].Value = properties[c]?.GetValue(persons[i]);
                }
                // This is the percent of rows done, using integer division: with 3 persons it
                // reports 33, 66 and 100. With no persons the loop never runs, so the division by
                // zero is never reached and no event fires.
                ProgressChanged?.Invoke(this, new StatusChangedEventArgs((i + 1) * 100 / persons.Count, persons[i].Name));
            }
            document.Elements.Add(table);
            return document;
        }
    }
}
