/*
 * Declares how duty roster cells get their look: a style string per department and shift, screen,
 * print and note colours per contract, a font style per shift, and the text shown for a changed
 * roster entry.
 */
using System.Drawing;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// Styles, colours and change texts of the duty roster cells.
    /// </summary>
    public interface IDutyRosterStyleManager
    {
        string GetShiftStyle(ts_DataDepartment department, IWorkShift ws);

        BackAndForeColor GetDisplayColor(ts_DataContractDepartment persoContract, IWorkShift ws);

        BackAndForeColor GetPrintColor(ts_DataContractDepartment persoContract, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout, IWorkShift ws);

        FontStyle GetFontStyle(IWorkShift ws);

        string GetChangeText(ts_DataContractDepartment persoContract, IDataDienstplanEintrag entry);

        BackAndForeColor GetNoteDisplayColor(ts_DataContractDepartment persoContract, IWorkShift ws);
    }
}
