/*
 * Declares what a costume list page offers its host: settable filter criteria, a caption and sort
 * position, and operations to load, save, create an order and print against a report type.
 */
using System.Collections.Generic;
using Jalbeno.Core.Regions;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Library.Forms.Costume;

public interface ICostumeListPage
{
    void SaveSettings();
    [LocalizationRequired]
    string Caption { get; }
    int Sort { get; }
    void LoadData();
    IList<ts_DataRoleType> RoleType { get; set; }
    ts_DataSeason Season { get; set; }
    ts_DataProduction Production { get; set; }
    bool WithFundus { get; set; }
    bool CanPrint { get; }
    tsReportType ReportType { get; }
    ts_DataOwnerGroup Owner { get; set; }
    ts_DataPerson Person { get; set; }
    string Name { get; set; }
    void Save();
    void CreateOrder();
    /// <summary>
    /// The template may be null, so implementations have to print without one.
    /// </summary>
    void Print([CanBeNull]ts_DataTemplate template);    
}
