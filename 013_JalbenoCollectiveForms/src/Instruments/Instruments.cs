using System.Collections.Generic;
using System.ComponentModel;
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
        private readonly DataGridView m_grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, Name = "grid" };
        private readonly List<ts_DataInstrumentResourceObject> m_removed = new List<ts_DataInstrumentResourceObject>();
        private BindingList<ts_DataInstrumentResourceObject> m_instruments;

        public InstrumentsGridControl()
        {
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(ts_DataInstrumentResourceObject.Name), HeaderText = Properties.Resources.InstrumentsGridControl_Name, Width = 200 });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(ts_DataInstrumentResourceObject.IdentificationCode), HeaderText = Properties.Resources.InstrumentsGridControl_IdentificationCode });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(ts_DataInstrumentResourceObject.Note), HeaderText = Properties.Resources.InstrumentsGridControl_Note, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            m_grid.UserDeletingRow += (s, e) => m_removed.Add((ts_DataInstrumentResourceObject)e.Row.DataBoundItem);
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

        public IList<ts_DataInstrumentResourceObject> Instruments
        {
            get => m_instruments;
            set
            {
                m_removed.Clear();
                m_instruments = value == null ? null : new BindingList<ts_DataInstrumentResourceObject>(value.ToList()) { AllowNew = true };
                m_grid.DataSource = m_instruments;
            }
        }

        public void Save()
        {
            m_grid.EndEdit();
            foreach (var instrument in m_removed.Where(i => i != null && i.InstrumentId != 0))
            {
                instrument.Delete();
            }
            m_removed.Clear();
            if (m_instruments == null || Person == null)
            {
                return;
            }
            foreach (var instrument in m_instruments.Where(i => !string.IsNullOrEmpty(i.Name)))
            {
                instrument.PersonId = Person.PersonId;
                instrument.Save();
            }
        }
    }
}
