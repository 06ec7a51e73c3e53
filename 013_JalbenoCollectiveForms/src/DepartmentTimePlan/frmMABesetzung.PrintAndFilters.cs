/*
 * Handles printing and the toolbar and menu commands of the department staffing matrix view: a
 * print dialog with stored user settings, date navigation, choosing sum formula columns for the
 * desktop and web views, and an activity category filter whose four menu items act as one
 * exclusive choice. Most handlers end in RefreshData, so the grid reloads after each change to the
 * menu state. The custom filter keeps its data in m_settings.ActivityTypeFilterData, which
 * ShowActivityTypeFilterEditor writes and SetTextOfCustomActivityTypeFilter reads to label the
 * menu item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Jalbeno.Collective.DepartmentTimePlan;
using Jalbeno.Collective.Forms.Forms;
using Jalbeno.Core.Commands;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.Events;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Disposition;
using Jalbeno.Core.Forms.FilterControls;
using Jalbeno.Core.Forms.Regions;
using Jalbeno.Core.Forms.Views;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Formulas;
using Jalbeno.DataClasses.Formulas.Interfaces;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using DispoResources = Jalbeno.Dispo.Forms.Properties.Resources;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Forms.Extensions;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Extensions;
using Jalbeno.Collective.Forms.Properties;


namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    /// <summary>
    /// Zeigt die Besetzungsmatrix für jede Abteilung an
    /// </summary>
    public partial class frmMABesetzung : ViewBase, IConfigurable<IViewConfiguration>
    {
        #region "  Print  "

        /// <summary>
        /// Printing needs a department and a period other than ts_DateTime.BaseDatePeriod;
        /// otherwise it returns without showing any dialog.
        /// </summary>
        private void Print()
        {
            if (Department == null || Period == ts_DateTime.BaseDatePeriod)
            {
                return;
            }

            // When no settings are stored for PrintSettingsInfo, a new EnsembleCastPrintSettings
            // instance is passed as the default.
            var printSettings = m_settingsService.GetUserSetting(PrintSettingsInfo, new EnsembleCastPrintSettings(), false);

            using (var dlg = new EnsembleCastPrintSettingsDialog())
            {
                dlg.DispoCaption = Caption;
                // The dialog gets the same settings object that is saved and printed later, so any
                // edits it makes to that object carry through to both steps.
                dlg.PrintSettings = printSettings;
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Settings are saved right after OK and before data is loaded, so the choice is
                // kept even if loading returns null and nothing is printed.
                m_settingsService.SetUserSetting(PrintSettingsInfo, printSettings);

                // The PrintCanceledActivities setting decides whether canceled activities are
                // loaded, so the printout can differ from what the grid shows.
                var manager = LoadManager(Department, Period, Season, printSettings.PrintCanceledActivities);
                if (manager == null)
                {
                    return;
                }

                // The printer is resolved from the container on each print, and the loaded manager
                // and settings are handed to it.
                Dependency.Resolve<DepartmentTimePlanPrinter>(null).CreateAndShowDocument(manager, printSettings);
            }
        }

        private void tsmiPrintDefault_Click(object sender, EventArgs e)
        {
            Print();
        }

        #endregion

        private void tsbtnGotoToday_Click(object sender, EventArgs e)
        {
            GotoToday();
        }

        private void GotoToday()
        {
            var date = DateTime.Today;
            // The picker's value is set to today's date passed through GetLastWeekday with Monday.
            kwMonthPicker1.Value = date.GetLastWeekday(DayOfWeek.Monday);
        }

        private void tsmiShowActivitiesWithoutKollectiv_Click(object sender, EventArgs e)
        {
            RefreshData();
        }

        private void tsmiCreateAndPrintContract_Click(object sender, EventArgs e)
        {
            if (CurrentContract == null)
            {
                return;
            }

            // Only the current contract is passed, wrapped in a list with a single element.
            m_contractViewService.PrintAndCreateLatestContractDocument(new List<ts_DataContract> { CurrentContract.Contract });
        }

        private void tsmiShowSumColsDialog_Click(object sender, EventArgs e)
        {
            if (Department == null)
            {
                return;
            }

            // The candidates are formula configurations for the owner group's module, without
            // IMultiPeriod formulas. Each one starts selected if the department already has it in
            // FormulaConfigurations.
            var sums = ts_evt.DataCache.GetMasterDataList<ts_DataFormulaConfiguration_C, ts_DataFormulaConfiguration>()
                             .Where(fc => fc.IsModule(Department.OwnerGroup.Modul) &&
                                          !(fc.Formula is IMultiPeriod))
                             .Select(fc => new FormulaSelectionFormula(fc, Department.FormulaConfigurations.Contains(fc)));

            var selectSumColumnsDialog = new SelectSumColumnsDialog { Sums = sums.ToList() };

            if (selectSumColumnsDialog.ShowDialog() == DialogResult.OK)
            {
                var selectedSums = selectSumColumnsDialog.Sums;
                // The false flag marks these as desktop sum columns; the web handler below passes
                // true for the same call.
                FormulaSelectionFormula.SaveFormulas(Department, selectedSums, false);

                // Data reloads only after OK and a save, with a wait cursor shown during the
                // refresh.
                using (new WaitCursor())
                {
                    RefreshData();
                }
            }
        }

        /// <summary>
        /// Same flow as the desktop sum column dialog, but preselection comes from
        /// WebFormulaConfigurations and the dialog is opened with Web set.
        /// </summary>
        private void tsmiShowWebSumColsDialog_Click(object sender, EventArgs e)
        {
            if (Department == null)
            {
                return;
            }

            var sums = ts_evt.DataCache.GetMasterDataList<ts_DataFormulaConfiguration_C, ts_DataFormulaConfiguration>()
                             .Where(fc => fc.IsModule(Department.OwnerGroup.Modul) &&
                                          !(fc.Formula is IMultiPeriod))
                             .Select(fc => new FormulaSelectionFormula(fc, Department.WebFormulaConfigurations.Contains(fc)));

            var selectSumColumnsDialog = new SelectSumColumnsDialog { Sums = sums.ToList(), Web = true };

            if (selectSumColumnsDialog.ShowDialog() == DialogResult.OK)
            {
                var selectedSums = selectSumColumnsDialog.Sums;
                FormulaSelectionFormula.SaveFormulas(Department, selectedSums, true);

                using (new WaitCursor())
                {
                    RefreshData();
                }
            }
        }

        private void tsmiGoToDate_Click(object sender, EventArgs e)
        {
            GoToDate();
        }

        private void GoToDate()
        {
            var dlg = new GoToDateDialog();
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // The date chosen in the dialog goes through GetLastWeekday with Monday, the same
                // as GotoToday; on cancel the picker is left unchanged.
                kwMonthPicker1.Value = dlg.Date.GetLastWeekday(DayOfWeek.Monday);
            }
        }

        /// <summary>
        /// Each of the four category handlers checks its own item, unchecks the other three, and
        /// sets the category menu text to the resource prefix plus the chosen item's text before
        /// reloading.
        /// </summary>
        private void tsmiCategoryPerformance_Click(object sender, EventArgs e)
        {
            tsmiCategoryPerformance.Checked = true;
            tsmiCategoryPerfAndEndrehersals.Checked = false;
            tsmiCategoryAlle.Checked = false;
            tsmiCustomActivityTypeFilter.Checked = false;
            tsmiActivityCategory.Text = Resources.frmMABesetzung_tsmiActivityCategory_Text.AddWithSpace(tsmiCategoryPerformance.Text);

            RefreshData();
        }

        private void tsmiCategoryPerfAndEndrehersals_Click(object sender, EventArgs e)
        {
            tsmiCategoryPerformance.Checked = false;
            tsmiCategoryAlle.Checked = false;
            tsmiCategoryPerfAndEndrehersals.Checked = true;
            tsmiCustomActivityTypeFilter.Checked = false;
            tsmiActivityCategory.Text = Resources.frmMABesetzung_tsmiActivityCategory_Text.AddWithSpace(tsmiCategoryPerfAndEndrehersals.Text);

            RefreshData();
        }

        private void tsmiCategoryAlle_Click(object sender, EventArgs e)
        {
            tsmiCategoryPerformance.Checked = false;
            tsmiCategoryPerfAndEndrehersals.Checked = false;
            tsmiCategoryAlle.Checked = true;
            tsmiCustomActivityTypeFilter.Checked = false;
            tsmiActivityCategory.Text = Resources.frmMABesetzung_tsmiActivityCategory_Text.AddWithSpace(tsmiCategoryAlle.Text);

            RefreshData();
        }

        /// <summary>
        /// After a confirmed edit, PerformClick sends control through the custom filter click
        /// handler, so checking, labelling and refresh happen in one place. On cancel the current
        /// filter stays active.
        /// </summary>
        private void tsmiEditCustomActivityTypeEditor_Click(object sender, EventArgs e)
        {
            if (!ShowActivityTypeFilterEditor())
            {
                return;
            }

            tsmiCustomActivityTypeFilter.PerformClick();
        }

        private void tsmiCustomActivityTypeFilter_Click(object sender, EventArgs e)
        {
            // The editor opens first only when no filter data exists yet; cancelling it leaves the
            // previous category selection as it was. An empty but non-null list skips the editor.
            if (m_settings.ActivityTypeFilterData == null)
            {
                if (!ShowActivityTypeFilterEditor())
                {
                    return;
                }
            }

            tsmiCategoryPerformance.Checked = false;
            tsmiCategoryAlle.Checked = false;
            tsmiCategoryPerfAndEndrehersals.Checked = false;
            tsmiCustomActivityTypeFilter.Checked = true;
            SetTextOfCustomActivityTypeFilter();
            tsmiActivityCategory.Text = Resources.frmMABesetzung_tsmiActivityCategory_Text.AddWithSpace(tsmiCustomActivityTypeFilter.Text);

            RefreshData();
        }

        private bool ShowActivityTypeFilterEditor()
        {
            // The tree view starts with the currently stored node names, and its result is written
            // back only when the dialog returns OK.
            var treeviewCtrl = new ctrlActivityCategoriesTreeView { ActiveNodeNames = m_settings.ActivityTypeFilterData };
            var dlg = new TreeViewDialog(treeviewCtrl)
            {
                Text = DispoResources.frmCastMatrix_ShowActivityTypeFilterEditor_DialogText,
                Caption = DispoResources.frmCastMatrix_ShowActivityTypeFilterEditor_DialogCaption,
                Description = string.Empty
            };

            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return false;
            }

            m_settings.ActivityTypeFilterData = treeviewCtrl.ActiveNodeNames;

            // The label is refreshed here because the editor can be opened from the edit item
            // without a following click on the filter item.
            SetTextOfCustomActivityTypeFilter();

            return true;
        }

        private void SetTextOfCustomActivityTypeFilter()
        {
            // A null or empty filter is labelled with the text of the "all" item and has an empty
            // tooltip. Otherwise the item text and the tooltip both show the captions of the
            // selected activity types.
            if (m_settings.ActivityTypeFilterData == null || m_settings.ActivityTypeFilterData.Count == 0)
            {
                tsmiCustomActivityTypeFilter.Text = tsmiCategoryAlle.Text;
                tsmiCustomActivityTypeFilter.ToolTipText = string.Empty;
            }
            else
            {
                var alltypes = TreeViewHelper.GetActivityTypesCaptions(m_settings.ActivityTypeFilterData);

                tsmiCustomActivityTypeFilter.Text = alltypes;
                tsmiCustomActivityTypeFilter.ToolTipText = alltypes;
            }
        }

        private void tsmiShowCanceledActivities_Click(object sender, EventArgs e)
        {
            RefreshData();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer components container is disposed only on an explicit Dispose call, not
            // when disposing is false.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
