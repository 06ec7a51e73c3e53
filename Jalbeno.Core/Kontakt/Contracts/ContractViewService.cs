using System.Collections.Generic;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Kontakt.Contracts
{
    /// <summary>
    /// Registered by the modules of TS_Contact.Forms; the contract view comes with the part of the program that holds
    /// it (TS_Kontakt): where it is not installed, TypeTools reports that.
    /// </summary>
    public class ContractViewService : IContractViewService
    {
        public void ShowContract(ts_DataContract contract)
        {
            var view = (System.Windows.Forms.Control)System.Activator.CreateInstance(Core.Services.TypeTools.GetType("Jalbeno.Kontakt.Contracts.ContractDetailsView, TS_Kontakt"), contract);
            using (var form = new System.Windows.Forms.Form { Text = contract.ToString() })
            {
                view.Dock = System.Windows.Forms.DockStyle.Fill;
                form.Controls.Add(view);
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Adding contracts belongs to the contract part of the program: none is added here.
        /// </summary>
        public ts_DataContract AddContract(ts_Module module, Zeitraum period, ts_DataProduction production, ts_DataPerson person, ts_DataWorkArea workArea, int sort)
        {
            return null;
        }

        /// <summary>
        /// Adding contracts belongs to the contract part of the program: none is added here.
        /// </summary>
        public ts_DataContract AddContract(Zeitraum period, ts_DataPerson person, ts_DataWorkArea workArea, int sort)
        {
            return null;
        }

        /// <summary>
        /// Contract documents belong to the contract part of the program: nothing is printed here.
        /// </summary>
        public void PrintAndCreateLatestContractDocument(IList<ts_DataContract> contracts)
        {
        }
    }
}
