using System.Linq;
using System.Windows.Forms;
using Jalbeno.Collective.Forms.Instruments;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.Forms;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Collective.Forms.Management
{
    // Registered by OrchesterModule (not in the first commit); the settings page's own members come with the part of
    // the program that holds them.

    public class OrchestraSettingsPage : UserControl, IOptionsPage
    {
    }

    /// <summary>
    /// The instruments of all persons with their person, in the person tab's grid; users who may write to a resource
    /// group of the orchestra add, change and delete them, and Save stores them as the tab does.
    /// </summary>
    public class InstrumentManagementView : ViewBase
    {
        public InstrumentManagementView()
        {
            Caption = Properties.Resources.mainmenu_management_showinstrumentmanagementview;
            var allowEditing = ts_evt.Security.User.CanWriteResources();
            var grid = new InstrumentsGridControl { Name = "instrumentsGridControl", Dock = DockStyle.Fill, AllowEditing = allowEditing, AllowAddNew = allowEditing, AllowDelete = allowEditing };
            grid.Persons = ts_DataObject.Load<ts_DataPerson>(null).OrderBy(p => p.ToString()).ToList();
            grid.Instruments = ts_DataObject.Load<ts_DataInstrumentResourceObject>(null, "personid is not null").OrderBy(i => i.Name).ToList();
            var tools = new ToolStrip { Name = "tsActions" };
            tools.Items.Add(new ToolStripButton(Properties.Resources.InstrumentManagementView_Save, null, (s, e) => grid.Save(), "tsbtnSave") { Enabled = allowEditing });
            Controls.Add(grid);
            Controls.Add(tools);
        }
    }
}
