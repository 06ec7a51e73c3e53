using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Collective.Instruments;
using Jalbeno.Core.Commands;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Collective.Forms.Instruments
{
    // Registered by OrchesterModule or used by ctrlPersonResources (not in the first commit): the registered ones come
    // with the part of the program that holds them; the grid has what the person tab uses.

    public interface IInstrumentDetailViewPage
    {
    }

    public class GeneralInstrumentDetailsPage : UserControl, IInstrumentDetailViewPage
    {
    }

    public class InstrumentAttachmentsPage : UserControl, IInstrumentDetailViewPage
    {
    }

    public class InstrumentDetailViewController
    {
    }

    /// <summary>
    /// The instruments of a person (or, with Persons, each of the person chosen in its row): name, code and note,
    /// editable as allowed; Save stores the rows and deletes the removed ones.
    /// </summary>
    public class InstrumentsGridControl : UserControl
    {
        private readonly DataGridView m_grid = new DataGridView { Dock = DockStyle.Fill, Name = "grid" };
        private readonly DataGridViewComboBoxColumn m_personColumn = new DataGridViewComboBoxColumn { Name = "colPerson", HeaderText = Properties.Resources.InstrumentsGridControl_Person, Width = 200, Visible = false };
        private IList<ts_DataInstrumentResourceObject> m_instruments = new List<ts_DataInstrumentResourceObject>();
        private Dictionary<string, ts_DataPerson> m_persons;

        public InstrumentsGridControl()
        {
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "colName", HeaderText = Properties.Resources.InstrumentsGridControl_Name, Width = 200 });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "colCode", HeaderText = Properties.Resources.InstrumentsGridControl_IdentificationCode });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "colNote", HeaderText = Properties.Resources.InstrumentsGridControl_Note, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            m_grid.Columns.Add(m_personColumn);
            Controls.Add(m_grid);
        }

        public ICommandService CommandService { get; set; }

        public IInstrumentService InstrumentService { get; set; }

        public bool ShowInsuranceValueButton { get; set; }

        public bool AllowEditing
        {
            get => !m_grid.ReadOnly;
            set => m_grid.ReadOnly = !value;
        }

        public bool AllowAddNew
        {
            get => m_grid.AllowUserToAddRows;
            set => m_grid.AllowUserToAddRows = value;
        }

        public bool AllowDelete
        {
            get => m_grid.AllowUserToDeleteRows;
            set => m_grid.AllowUserToDeleteRows = value;
        }

        public ts_DataPerson Person { get; set; }

        /// <summary>
        /// The persons to choose from in the person column, set before the instruments; null: no person column, the
        /// instruments are Person's. The column holds their names (with the id where names repeat), as Mono's combo box
        /// cells hold text only.
        /// </summary>
        public IList<ts_DataPerson> Persons
        {
            get => m_persons?.Values.ToList();
            set
            {
                m_persons = value?.GroupBy(p => p.ToString())
                                 .SelectMany(g => g.Select(p => (text: g.Count() > 1 ? $"{g.Key} ({p.PersonId})" : g.Key, person: p)))
                                 .ToDictionary(p => p.text, p => p.person);
                m_personColumn.Items.Clear();
                m_personColumn.Items.AddRange(m_persons?.Keys.ToArray<object>() ?? new object[0]);
                m_personColumn.Visible = value != null;
            }
        }

        /// <summary>
        /// The instruments shown; one row each.
        /// </summary>
        public IList<ts_DataInstrumentResourceObject> Instruments
        {
            get => m_instruments;
            set
            {
                m_instruments = value ?? new List<ts_DataInstrumentResourceObject>();
                m_grid.Rows.Clear();
                foreach (var instrument in m_instruments)
                {
                    var person = m_persons?.FirstOrDefault(p => p.Value.PersonId == instrument.PersonId).Key;
                    m_grid.Rows[m_grid.Rows.Add(instrument.Name, instrument.IdentificationCode, instrument.Note, person)].Tag = instrument;
                }
            }
        }

        /// <summary>
        /// Rows without a name or person are not stored.
        /// </summary>
        public void Save()
        {
            m_grid.EndEdit();
            // The rows removed from the grid: Mono's grid raises no UserDeletingRow.
            var kept = m_grid.Rows.Cast<DataGridViewRow>().Select(r => r.Tag).ToList();
            foreach (var instrument in m_instruments.Where(i => !kept.Contains(i)).ToList())
            {
                instrument.Delete();
                m_instruments.Remove(instrument);
            }
            foreach (DataGridViewRow row in m_grid.Rows)
            {
                var name = row.Cells[0].Value as string;
                var person = Person ?? (row.Cells[3].Value is string text && m_persons.TryGetValue(text, out var chosen) ? chosen : null);
                if (row.IsNewRow || string.IsNullOrEmpty(name) || person == null)
                {
                    continue;
                }
                if (!(row.Tag is ts_DataInstrumentResourceObject instrument))
                {
                    row.Tag = instrument = new ts_DataInstrumentResourceObject();
                    m_instruments.Add(instrument);
                }
                instrument.Name = name;
                instrument.IdentificationCode = row.Cells[1].Value as string;
                instrument.Note = row.Cells[2].Value as string;
                instrument.PersonId = person.PersonId;
                instrument.Save();
            }
        }
    }
}
