/*
 * Shows and edits, in one grid, which costume a single resource object belongs to, which cast
 * person wears it there, and a note. The constructor builds three columns and binds the grid to
 * the object's PartOfCostumes list. New rows are pre-filled by the AddingNew handler. The person
 * column takes its choices from GetPersonsFromDb, steered by a filter toggle, and its button opens
 * the person's contact details. OK ends editing and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.Core.Forms.Properties;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Library.Forms.Costume;

public partial class ResourceObjectInCostumesDialog : Form
{
  private readonly ts_DataResourceObject m_resourceObject;
  private readonly IContactViewService m_contactViewService;

  public ResourceObjectInCostumesDialog(ts_DataResourceObject resourceObject, IContactViewService contactViewService)
  {
    m_resourceObject = resourceObject;
    m_contactViewService = contactViewService;
    InitializeComponent();
    // This flag is captured by both the filter button callback and the dynamic data source, so
    // toggling the button changes which persons the next lookup offers.
    var personFilterButtonChecked = true;

    // Costume choices are limited to the containers that use this object's resource, and AllowNull
    // lets a row have no costume.
    ctrlDataClassGrid1.Columns.Add(new LookupGridColumn(nameof(ts_DataResourceObjectPersons.CostumeDesign), Resources.ResourceObjectInCostume_Costume, typeof(ts_DataResourceContainer), 120, new GridColumnLookupConfiguration
    {
      Columns = new[]
      {
        new ColumnConfiguration(nameof(ts_DataClass.Name), Resources.ResourceObjectInCostume_Costume),
        new ColumnConfiguration(nameof(ts_DataResourceContainer.Role), Resources.ResourceObjectInCostume_Role),
        new ColumnConfiguration(nameof(ts_DataResourceContainer.ProductionTitle), Resources.ResourceObjectInCostume_Production)
      },
      DisplayMember = nameof(ts_DataClass.Name),
      AllowNull = true,
      DataSource = m_resourceObject.Resource.PartFromCostumes.Select(n => n.ResourceContainer).ToList()
    }));
    ctrlDataClassGrid1.Columns.Add(new LookupGridColumn(nameof(ts_DataResourceObjectPersons.Person), Resources.ResourceObjectInCostume_Cast, typeof(ts_DataPerson), 150, new GridColumnLookupConfiguration
    {
      AllowNull = true,
      ButtonInfos = new List<ButtonInformation> {
        new FilterButtonInformation((o, i) => personFilterButtonChecked = i.Checked,
          Resources.ResourceObjectInCostume_FilterButton_All,
          Resources.ResourceObjectInCostume_FilterButton_Occupied)
        {
          Checked = personFilterButtonChecked
        }
      },
      DynamicDataSource = o => GetPersonsFromDb(personFilterButtonChecked, o)
    })
    {
      ButtonAction = ButtonAction
    });

    ctrlDataClassGrid1.Columns.Add(new GridColumn(nameof(ts_DataResourceObjectPersons.Note), Resources.ResourceObjectInCostume_Note, typeof(string)));

    ctrlDataClassGrid1.ExtendLastColumn = true;
    // Adding rows is offered only when the current user has at least one writable resource owner
    // group; editing and deleting are not gated here.
    ctrlDataClassGrid1.AllowAddNew = ts_evt.Security.User.GetWritableResourceOwnerGroups().Any();
    ctrlDataClassGrid1.AllowEditing = true;
    ctrlDataClassGrid1.AllowDelete = true;
    ctrlDataClassGrid1.EnableSmartSave = true;
    ctrlDataClassGrid1.AddingNew += CtrlDataClassGrid1OnAddingNew;
    ctrlDataClassGrid1.DataSource = m_resourceObject.PartOfCostumes;
  }


  /// <summary>
  /// Returns true after opening the contact view for the row's person, and false when the row is
  /// not an assignment or has no person.
  /// </summary>
  private bool ButtonAction(object arg)
  {
    if (arg is ts_DataResourceObjectPersons person && person.Person != null)
    {
      m_contactViewService.OpenContactDetailsView(person.Person);
      return true;
    }

    return false;
  }

  private void CtrlDataClassGrid1OnAddingNew(object sender, [NotNull] AddingNewEventArgs e)
  {
    var data = ts_evt.DataCache.GetDataNew<ts_DataResourceObjectPersons_C, ts_DataResourceObjectPersons>();
    // When the resource is used by exactly one costume, that costume is preset; with zero or
    // several the user picks one.
    if (m_resourceObject.Resource.PartFromCostumes.Select(n => n.ResourceContainer).Count() == 1)
    {
      data.CostumeDesign = m_resourceObject.Resource.PartFromCostumes.Select(n => n.ResourceContainer).First();
    }
    data.Resource = m_resourceObject;
    e.NewObject = data;
  }

  private void btnOK_Click(object sender, EventArgs e)
  {
    ctrlDataClassGrid1.FinishEditing(false);
    Close();
  }

  /// <summary>
  /// With the filter on and a row whose costume has a role, this offers the persons in that role's
  /// cast repertoire. When that list is empty, the filter is off, or the row, costume or role is
  /// null, it falls back to all person records (companies excluded) on the current connection. A
  /// non-null argument of another type fails the cast.
  /// </summary>
  [NotNull]
  private static IList<ts_DataPerson> GetPersonsFromDb(bool filter, object o)
  {
    var currentPartOfCostume = (ts_DataResourceObjectPersons)o;
    if (filter && currentPartOfCostume?.CostumeDesign?.Role != null)
    {
      var personList = CastRepertoire.GetRepertoireByRole(currentPartOfCostume.CostumeDesign.Role).Select(n => n.Person).ToList();

      //if we have a list of persons for the selected role we use this, else we provide all persons
      if (personList.Count == 0)
      {
        return new ts_DataPerson_C(ts_evt.aktConnection, new PersonFilter { CompanyOrPerson = PersonFilter.CompanyPerson.Person });
      }

      return personList;
    }

    return new ts_DataPerson_C(ts_evt.aktConnection, new PersonFilter { CompanyOrPerson = PersonFilter.CompanyPerson.Person });
  }
}
