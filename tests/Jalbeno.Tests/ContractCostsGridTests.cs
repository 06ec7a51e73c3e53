using System;
using System.Linq;
using Jalbeno.Budget.Forms;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Cast;
using Jalbeno.Framework.Tools;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// 011 contract costs grid: the fees of a period with their costs and the summed total.
    /// </summary>
    public class ContractCostsGridTests
    {
        [Fact]
        public void LoadData_ShowsAFeeRowPerCastActivityAndTheSummedTotal()
        {
            PrintContractTests.Data();
            Jalbeno.Core.DesignUtilities.InDesignMode = false;
            // The user sees the costs of the contracts of the group (those of earlier runs are in other groups).
            var userGroup = ts_evt.Security.User.UserGroups.Single();
            var group = userGroup.OwnerGroup;
            group.Modul = ts_Module.Contracts;
            group.Save();
            userGroup.OptionsFlag = (int)ContractDataPermissions.Costs;
            userGroup.Save();
            using (var control = new ContractCostsGrid())
            {
                control.LoadData(new ActivityFilter(new Zeitraum(new DateTime(2026, 12, 1), new DateTime(2026, 12, 31, 23, 59, 0))));

                var grid = control.Controls.OfType<ctrlDataClassGrid>().Single();
                var rows = ((System.Collections.IEnumerable)grid.DataSource).Cast<IFeeItem>().OrderBy(r => r.Date).ToList();
                // Rehearsal 200 on the 10th, performances 1000 on the 12th and 19th.
                Assert.Equal(new[] { 200d, 1000d, 1000d }, rows.Select(r => r.Fee));
                Assert.Equal("Muster", grid.Columns.First(c => c.FieldName == "Contract.Person.LastName").GetValue(rows[0]));
                Assert.Equal(2200d, grid.GetTotal("Fee"));
                // Fees 2200, agency 110 with 19 % VAT (20.90), social costs 220.
                Assert.Equal(2550.9, grid.GetTotal("#Sum#"), 6);
            }
        }
    }
}
