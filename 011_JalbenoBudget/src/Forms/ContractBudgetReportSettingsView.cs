/*
 * A Windows Forms control that edits the contract print's flags in a property grid and lets the
 * user check the productions of a season. The flags are read from and written to user settings
 * under one fixed key when an ISettingsService can be resolved. Otherwise defaults are used and
 * SaveSettings stores nothing. LoadProductions must run before CheckProduction, because checking
 * only finds items already in the list. The remaining filter lists are plain properties that the
 * caller sets.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Budget.Forms
{
    /// <summary>
    /// The settings of the contract print: the print flags (kept per user) and the productions of the season to
    /// print; the other filters are null (all) unless set.
    /// </summary>
    public class ContractBudgetReportSettingsView : UserControl
    {
        private const string SettingsKey = "PrintContractSettings";
        private readonly CheckedListBox m_productions = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly PropertyGrid m_settingsGrid = new PropertyGrid { Dock = DockStyle.Bottom, Height = 260, ToolbarVisible = false, HelpVisible = false };

        public ContractBudgetReportSettingsView()
        {
            // The fill-docked list is added before the bottom-docked grid. WinForms docks the
            // last-added control first, so the grid takes its strip and the list fills the rest.
            Controls.Add(m_productions);
            Controls.Add(m_settingsGrid);
            // A fresh PrintContractSettings serves as the default, and it is used outright when no
            // settings service is registered.
            Settings = Dependency.TryResolve<ISettingsService>(out var settings) ? settings.GetUserSettings(SettingsKey, new PrintContractSettings()) : new PrintContractSettings();
        }

        public PrintContractSettings Settings
        {
            // The cast assumes SelectedObject is only ever set through this property.
            get => (PrintContractSettings)m_settingsGrid.SelectedObject;
            set => m_settingsGrid.SelectedObject = value;
        }

        /// <summary>
        /// The checked productions; null (all) when none is checked.
        /// </summary>
        public IEnumerable<ts_DataProduction> Productions
        {
            get
            {
                var productions = m_productions.CheckedItems.Cast<ts_DataProduction>().ToList();
                // Returns null rather than an empty list; GetFilterCaption turns that into an
                // empty caption.
                return productions.Count == 0 ? null : productions;
            }
        }

        public IEnumerable<ts_DataGenre> Genres { get; set; }
        public IEnumerable<ts_DataContractType> ContractTypes { get; set; }
        public IEnumerable<ts_DataContractApprovalStatus> StatusTyps { get; set; }
        public IEnumerable<ts_DataRoleType> RoleTypes { get; set; }
        public IList<ts_DataCastStatus> CastStatus { get; set; }
        public IEnumerable<ts_DataCostCenter> CostCenters { get; set; }
        public IList<ts_DataPersContractDateStatus> CastContractDateStatus { get; set; }

        /// <summary>
        /// Offers the productions of the season.
        /// </summary>
        public void LoadProductions(ts_DataSeason season)
        {
            m_productions.Items.Clear();
            if (season != null)
            {
                // Queries the season's productions on the current connection on each call. A null
                // season leaves the list empty.
                m_productions.Items.AddRange(new ts_DataProduction_C(ts_evt.aktConnection, new ProductionFilter { Season = season }).Cast<object>().ToArray());
            }
        }

        public void CheckProduction(ts_DataProduction production)
        {
            // IndexOf uses item equality, so the production must match an item loaded by
            // LoadProductions. A production not in the list is ignored.
            var index = m_productions.Items.IndexOf(production);
            if (index >= 0)
            {
                m_productions.SetItemChecked(index, true);
            }
        }

        public void SaveSettings()
        {
            if (Dependency.TryResolve<ISettingsService>(out var settings))
            {
                settings.SetUserSettings(SettingsKey, Settings);
            }
        }

        /// <summary>
        /// Takes pending edits of the settings grid.
        /// </summary>
        public void UpdateExecutionSettings()
        {
            m_settingsGrid.Refresh();
        }

        /// <summary>
        /// The chosen productions, for the document header.
        /// </summary>
        public string GetFilterCaption()
        {
            return Productions?.JoinToString(", ", p => p.Title) ?? string.Empty;
        }
    }
}
