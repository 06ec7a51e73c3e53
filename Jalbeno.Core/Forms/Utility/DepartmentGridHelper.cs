using System;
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
        /// Sorts below 1000 number the permanent posts; with showEmptyPermanentPosts a post no contract holds gets a row
        /// of its work area and number.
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

                var rows = group.OrderBy(c => c.Sort).ThenBy(c => c.ToString()).Select(c => (c.Sort, Data: (object)c)).ToList();
                if (showEmptyPermanentPosts)
                {
                    var posts = rows.Where(r => r.Sort < 1000).Select(r => r.Sort).ToList();
                    for (var sort = 1; sort < posts.DefaultIfEmpty(0).Max(); sort++)
                    {
                        if (!posts.Contains(sort))
                        {
                            rows.Add((sort, Tuple.Create(group.Key, sort)));
                        }
                    }
                }

                foreach (var item in rows.OrderBy(r => r.Sort))
                {
                    var row = fg.Rows.Add();
                    row.UserData = item.Data;
                    row[0] = item.Data is ts_DataContractDepartment contract ? contract.ToString() : $"{item.Sort}.";
                }
            }
        }
    }
}
