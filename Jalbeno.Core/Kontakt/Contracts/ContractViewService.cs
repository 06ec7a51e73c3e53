using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Personal;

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
    }
}
