/*
 * Two UI tests drive the duty roster view against test data built by PersoData. The first saves a
 * work area group, an activity type, an activity and a technical job for the Monday. It then
 * configures the view for the department and checks the roster row, its hours and the group
 * totals. Finally it enters a second shift through the view and checks that the roster and the
 * totals change. The second adds two contracts to a department with no group, hosts the view in a
 * 1280x1024 form and checks that every row fits and the shift bar lists shift "F".
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Commands;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Perso.EinsatzPlan;
using Xunit;

namespace Jalbeno.Tests
{
    public class DutyRosterViewTests
    {
        [Fact]
        public void FrmPersoDienstplan_ShowsTheContractsByDayWithShiftsHoursAndStaffingAndTakesAShift()
        {
            var data = new PersoData();
            // Shift "F" on the Monday is what the first roster cell later shows as "06:00-14:00
            // F".
            data.Enter(data.Load(), PersoData.Monday, "F");
            // WorkAreaIds is a string that holds just the test data's work area id, so the group
            // covers that one area; its Name becomes the totals column header checked below.
            var group = new ts_DataWorkAreaGroup { Name = "Stage crew", ShortName = "SC", WorkAreaIds = data.WorkArea.WorkAreaId.ToString() };
            group.Save();
            var type = new ts_DataActivityType { Name = "Performance" };
            type.Save();
            var activity = new ts_DataActivity { StartDate = PersoData.Monday.AddHours(7), EndDate = PersoData.Monday.AddHours(9), ActivityTypeId = type.ActivityTypeId };
            activity.Save();
            // The technical job takes the activity's 07:00 to 09:00 span and links it to the
            // group, which is what gives the totals a staffing figure.
            new ts_DataTechnicalJob { ActivityId = activity.ActivityId, WorkAreaGroupId = group.WorkAreaGroupId, StartDate = activity.StartDate, EndDate = activity.EndDate }.Save();

            using (var view = new frmPersoDienstplan())
            {
                // The date lies three days after the Monday, yet cell 0 below still holds the
                // Monday entry.
                view.Configure(new ViewConfiguration { PropertyBag = { ["department"] = data.Department.DepartmentId, ["date"] = PersoData.Monday.AddDays(3) } });

                var row = view.fgRoster.Rows[0];
                Assert.Equal(data.Contract.PersonName, row.HeaderCell.Value);
                Assert.Equal("06:00-14:00 F", row.Cells[0].Value);
                // 8:00 is the eight hours between 06:00 and 14:00 of the one shift entered.
                Assert.Equal("8:00", row.Cells[6].Value);
                Assert.Equal("1/1", view.fgTotals.Rows[0].Cells[0].Value);
                Assert.Equal("Stage crew", view.fgTotals.Columns[0].HeaderText);

                // The row was taken before this call, so the test expects the view to update that
                // row object in place.
                Assert.True(view.EnterShift(data.ContractDepartment, PersoData.Monday.AddDays(1), ts_Schicht.Früh, "S"));
                Assert.Equal("14:00-22:00 S", row.Cells[11].Value);
                Assert.Equal("0/1", view.fgTotals.Rows[1].Cells[1].Value);
            }
        }

        [Fact]
        public void FrmPersoDienstplan_OpensADepartmentWithoutGroupsAndShowsItsThreeContractsAt1280x1024()
        {
            // With the right to enter data the shift bar shows.
            var data = new PersoData(department: d => d.PermissionDataEntry = SQLRight.Write);
            // With the contract from PersoData, these two make three contracts in the work area;
            // SortKey takes each person's first name.
            for (var i = 0; i < 2; i++)
            {
                var person = new ts_DataPerson { FirstName = "Ben" + i, LastName = data.WorkArea.Name };
                person.Save();
                var contract = new ts_DataContract { PersonId = person.PersonId, ContractTypeId = data.Contract.ContractTypeId, StartDate = data.Contract.StartDate, DailyWorkingMinutes = 480 };
                contract.Save();
                new ts_DataContractDepartment { ContractId = contract.ContractId, WorkAreaId = data.WorkArea.WorkAreaId, SortKey = person.FirstName, StartDate = contract.StartDate.Value, EndDate = new DateTime(2099, 12, 31) }.Save();
            }

            // DisplayedRowCount(false) counts only rows that are fully visible, so all three must
            // fit in the room a docked view gets on a 1280x1024 form.
            using (var form = new Form { Size = new Size(1280, 1024) })
            using (var view = new frmPersoDienstplan { Dock = DockStyle.Fill })
            {
                form.Controls.Add(view);
                form.Show();
                view.Configure(new ViewConfiguration { PropertyBag = { ["department"] = data.Department.DepartmentId, ["date"] = PersoData.Monday } });
                // Lets the shown form handle its pending layout and paint messages before the
                // displayed rows are counted.
                Application.DoEvents();

                Assert.Equal(0, view.fgTotals.RowCount);
                Assert.Equal(3, view.fgRoster.DisplayedRowCount(false));
                // ToArgb is compared because Color equality also weighs whether a colour is named,
                // and a known colour would then differ from an equal unnamed one.
                Assert.Contains(view.shiftChooserBarControl.ToolStrip.Items.OfType<ToolStripLabel>(), l => l.Text == "F" && l.BackColor.ToArgb() == Color.Yellow.ToArgb());
            }
        }
    }
}
