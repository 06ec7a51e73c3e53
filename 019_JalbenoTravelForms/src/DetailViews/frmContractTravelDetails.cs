/*
 * Lists travel steps in a details view, one row per step showing its travel's description, step
 * type, period and apartment, with the step itself in the row's Tag. The three public constructors
 * only choose the travels and hand them to the private one, which adds each travel's steps in Sort
 * order; a travel with no steps adds no row.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Travel.Forms.DetailViews
{
    /// <summary>
    /// Lists travels with their steps: one travel, the travels of a contract, or a person's travels in a period.
    /// </summary>
    public class frmContractTravelDetails : Form
    {
        private readonly ListView m_list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public frmContractTravelDetails(ts_DataTravel travel)
            : this(new[] { travel })
        {
        }

        public frmContractTravelDetails(ts_DataContract contract)
            : this(contract.Travels)
        {
        }

        /// <summary>
        /// Loads the person's travels by id, then keeps those whose step period overlaps the given
        /// period and those with no step period at all.
        /// </summary>
        public frmContractTravelDetails(ts_DataPerson person, Zeitraum period)
            : this(ts_DataObject.Load<ts_DataTravel>(null, "personid = @p0", person.PersonId)
                .Where(t => t.GetTravelstepPeriod() == null || t.GetTravelstepPeriod().Value.OverlapsWith(period)))
        {
        }

        private frmContractTravelDetails(IEnumerable<ts_DataTravel> travels)
        {
            Text = "Travels";
            m_list.Columns.Add("Travel", 150);
            m_list.Columns.Add("Step", 120);
            m_list.Columns.Add("Period", 150);
            m_list.Columns.Add("Apartment", 120);
            foreach (var travel in travels)
            {
                foreach (var step in travel.TravelSteps.OrderBy(s => s.Sort))
                {
                    m_list.Items.Add(new ListViewItem(new[] { travel.Description, step.StepType?.Name, step.DisplayPeriod, step.Apartment?.Name }) { Tag = step });
                }
            }
            Controls.Add(m_list);
            ClientSize = new System.Drawing.Size(560, 300);
        }
    }
}
