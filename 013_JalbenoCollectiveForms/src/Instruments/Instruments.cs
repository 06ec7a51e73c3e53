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
    /// The instruments of a person: name, code and note, editable as allowed; Save stores the rows for the person
    /// and deletes the removed ones.
    /// </summary>
    public class InstrumentsGridControl : UserControl
    {
        private readonly DataGridView m_grid = new DataGridView { Dock = DockStyle.Fill, Name = "grid" };
        private readonly List<ts_DataInstrumentResourceObject> m_removed = new List<ts_DataInstrumentResourceObject>();
        private IList<ts_DataInstrumentResourceObject> m_instruments;

        public InstrumentsGridControl()
        {
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "colName", HeaderText = Properties.Resources.InstrumentsGridControl_Name, Width = 200 });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "colCode", HeaderText = Properties.Resources.InstrumentsGridControl_IdentificationCode });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "colNote", HeaderText = Properties.Resources.InstrumentsGridControl_Note, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            m_grid.UserDeletingRow += (s, e) =>
            {
                if (e.Row.Tag is ts_DataInstrumentResourceObject instrument)
                {
                    m_removed.Add(instrument);
                }
            };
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
        /// The instruments shown; one row each.
        /// </summary>
        public IList<ts_DataInstrumentResourceObject> Instruments
        {
            get => m_instruments;
            set
            {
                m_removed.Clear();
                m_instruments = value;
                m_grid.Rows.Clear();
                foreach (var instrument in value ?? new List<ts_DataInstrumentResourceObject>())
                {
                    m_grid.Rows[m_grid.Rows.Add(instrument.Name, instrument.IdentificationCode, instrument.Note)].Tag = instrument;
                }
            }
        }

        /// <summary>
        /// Rows without a name are not stored.
        /// </summary>
        public void Save()
        {
            m_grid.EndEdit();
            foreach (var instrument in m_removed.Where(i => i.ResourceObjectId != 0))
            {
                instrument.Delete();
            }
            m_removed.Clear();
            if (Person == null)
            {
                return;
            }
            foreach (DataGridViewRow row in m_grid.Rows)
            {
                var name = row.Cells[0].Value as string;
                if (row.IsNewRow || string.IsNullOrEmpty(name))
                {
                    continue;
                }
                var instrument = row.Tag as ts_DataInstrumentResourceObject ?? new ts_DataInstrumentResourceObject();
                instrument.Name = name;
                instrument.IdentificationCode = row.Cells[1].Value as string;
                instrument.Note = row.Cells[2].Value as string;
                instrument.PersonId = Person.PersonId;
                instrument.Save();
                row.Tag = instrument;
            }
        }
    }
}
