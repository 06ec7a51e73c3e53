/*
 * Supplies the normal, non-comparing styling of roster cells by passing through the colours, print
 * colours, note colours and font style that each work shift already carries. The only computed
 * value is a style name for the time period in which a shift starts, and no change text is ever
 * produced.
 */
using System.Drawing;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;

namespace Jalbeno.Perso.EinsatzPlan
{
    public class DefaultDutyRosterStyleManager : IDutyRosterStyleManager
    {
        public string GetShiftStyle(ts_DataDepartment department, IWorkShift ws)
        {
            // Absence shifts get no period style, whatever their times.
            if (ws.IsAbsenceType)
                return string.Empty;

            // Without a department or a start time there is no period to look up.
            if (department == null || ws.Start == null)
                return string.Empty;

            var start = ws.Start.Value;
            // The name is "StylePeriod" followed by the "g"-formatted start of the working-time
            // period that the department's GetBackAndColorByTime returns for the shift's start
            // time.
            return "StylePeriod" + department.DepartmentWorkingTimeSettings.GetBackAndColorByTime(start).Period.Start.ToString("g");
        }

        public BackAndForeColor GetDisplayColor(ts_DataContractDepartment persoContract, IWorkShift ws)
        {
            return ws.Colors;
        }

        public BackAndForeColor GetPrintColor(ts_DataContractDepartment persoContract, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout, IWorkShift ws)
        {
            return ws.GetPrintColor(persoContract, layout);
        }

        public FontStyle GetFontStyle(IWorkShift ws)
        {
            return ws.FontStyle;
        }

        public string GetChangeText(ts_DataContractDepartment persoContract, IDataDienstplanEintrag entry)
        {
            return string.Empty;
        }

        public BackAndForeColor GetNoteDisplayColor(ts_DataContractDepartment persoContract, IWorkShift ws)
        {
            return ws.NoteColors;
        }
    }
}
