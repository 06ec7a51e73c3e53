using System.Collections.Generic;
using System.Linq;
using C1.Win.C1FlexGrid;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Forms.Utility
{
    /// <summary>
    /// Fills a department grid with its rows: per work area a node row, below it a row per contract in the order of
    /// the permanent posts (sort), the name in the first column.
    /// </summary>
    public static class DepartmentGridHelper
    {
        /// <summary>
        /// Empty permanent posts (showEmptyPermanentPosts) come from the post planning, another part of the larger
        /// program; this repository has no posts, so no such rows are added.
        /// </summary>
        public static void FillGridRows(C1FlexGrid fg, IEnumerable<IGrouping<ts_DataWorkArea, ts_DataContractDepartment>> workAreaContracts,
            bool showEmptyPermanentPosts, IDictionary<ts_DataWorkArea, Row> workAreaRows)
        {
            workAreaRows.Clear();
            fg.Rows.Count = fg.Rows.Fixed + fg.Rows.Frozen;
            foreach (var group in workAreaContracts)
            {
                var workAreaRow = fg.Rows.Add();
                workAreaRow.IsNode = true;
                workAreaRow.Node.Level = 0;
                workAreaRow.UserData = group.Key;
                workAreaRow[0] = group.Key.Name;
                workAreaRows[group.Key] = workAreaRow;

                foreach (var contract in group.OrderBy(c => c.Sort).ThenBy(c => c.ToString()))
                {
                    var row = fg.Rows.Add();
                    row.UserData = contract;
                    row[0] = contract.ToString();
                }
            }
        }
    }
}
