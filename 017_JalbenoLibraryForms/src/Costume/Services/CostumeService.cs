/*
 * Copies a costume part with user-chosen extras, tops up its resource objects to the configured
 * count, builds Word documents for a costume or part, and describes which costumes and people use
 * an object. Copying first resolves the attachment and settings services. It then shows a settings
 * dialog whose confirmed result is kept in m_copySettings and read by the copy steps.
 * LoadCopySettings and GetAttachment use those resolved services, so they only work after
 * CopyCostumepart has set them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Aspose.Words;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Documents;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Services;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Library.Converter;
using ts_FileTools = Jalbeno.Framework.Tools.ts_FileTools;

namespace Jalbeno.Library.Forms.Costume.Services;

public class CostumeService : ICostumeService
{
  private readonly IDocumentOutputService m_documentOutputService;
  private readonly IConverterContext m_converterContext;
  private IResourceAttachmentToolsService m_resourceAttachmentToolsService;
  /// <summary>
  /// Assigned only when the settings dialog is confirmed.
  /// </summary>
  private CostumepartCopySettings m_copySettings;
  private ISettingsService m_settingService;

  public CostumeService(IDocumentOutputService documentOutputService, IConverterContext converterContext)
  {
    m_documentOutputService = documentOutputService;
    m_converterContext = converterContext;
  }

  [NotNull]
  private CostumepartCopySettings LoadCopySettings()
  {
    // With no stored user setting, picture, usings and dynamic fields are all enabled.
    var settings = m_settingService.GetUserSetting<CostumepartCopySettings>();

    if (settings == null)
    {
      settings = new CostumepartCopySettings();
      settings.CopyUsings = true;
      settings.CopyDynamicFields = true;
      settings.CopyPicture = true;
    }

    return settings;
  }


  [CanBeNull]
  private IResourceDataClassAttachment GetAttachment(ts_DataResource resource)
  {
    var loadedAttachments = m_resourceAttachmentToolsService.GetAttachments(resource);
    IResourceDataClassAttachment attachmentPicture = null;

    // Falls through to the attachment list only when the lookup succeeded and returned a list.
    if (loadedAttachments.Success && loadedAttachments.ReturnValue != null)
    {
      // Takes the image attachment with the lowest Sort value, or null if none is an image.
      attachmentPicture = loadedAttachments.ReturnValue.OrderBy(a => a.Sort).FirstOrDefault(a => a.IsImage);
    }

    return attachmentPicture;
  }

  private DialogResult ShowSettingsDialog(ts_DataResource resource)
  {
    var dialog = new CostumePartCopySettingsDialog();

    // The picture option is disabled when attachments are not configured or the source has no
    // image; the copy step checks both again, so a stored checked setting is harmless.
    if (!m_resourceAttachmentToolsService.IsConfigured() || GetAttachment(resource) == null)
    {
      dialog.chkPicture.Enabled = false;
    }

    dialog.Settings = LoadCopySettings();
    if (dialog.ShowDialog() == DialogResult.OK)
    {
      // Confirmed settings are saved as the user's defaults and become the active ones; cancelling
      // changes neither.
      m_settingService.SetUserSetting(dialog.Settings);
      m_copySettings = dialog.Settings;
      return DialogResult.OK;
    }

    return DialogResult.Cancel;
  }

  [CanBeNull]
  public ts_DataResource CopyCostumepart(ts_DataResource resource)
  {
    m_resourceAttachmentToolsService = Dependency.Resolve<IResourceAttachmentToolsService>(null);
    m_settingService = Dependency.Resolve<ISettingsService>(null);
    ts_DataResource costumepart = null;

    if (ShowSettingsDialog(resource) == DialogResult.OK)
    {
      // The copy takes owner, type, location, fee and note, and its name gets a localized suffix.
      // If this first save fails, null is returned and nothing more is copied.
      costumepart = ts_evt.DataCache.GetDataNew<ts_DataResource_C, ts_DataResource>();
      costumepart.Owner = resource.Owner;
      costumepart.Name = resource.Name.AddWithSpace(Properties.Resources.CostumePartCopy_Extension);
      costumepart.ResourceType = resource.ResourceType;
      costumepart.Location = resource.Location;
      costumepart.RentalFee = resource.RentalFee;
      costumepart.Note = resource.Note;
      if (!costumepart.Save())
      {
        return null;
      }

      if (m_copySettings.CopyUsings)
      {
        // The existing container entries are added to the copy's list; no new containers are
        // created.
        foreach (var usingCostume in resource.PartFromCostumes)
        {
          costumepart.PartFromCostumes.Add(usingCostume);
        }
      }

      if (m_copySettings.CopyDynamicFields)
      {
        foreach (var fieldData in resource.FieldData)
        {
          // Each field value gets a new record with the same field type and value, keyed in the
          // copy's dictionary by the new record's field type id.
          var newFieldData = ts_evt.DataCache.GetDataNew<ts_DataResourceFieldData_C, ts_DataResourceFieldData>();
          newFieldData.Resource = costumepart;
          newFieldData.ResourceFieldType = fieldData.Value.ResourceFieldType;
          costumepart.FieldData.Add(newFieldData.ResourceFieldTypeId, newFieldData);
          newFieldData.DataValue = fieldData.Value.DataValue;
          newFieldData.Save();
        }
      }

      if (m_copySettings.CopyPicture && m_resourceAttachmentToolsService.IsConfigured())
      {
        var attachmentPicture = GetAttachment(resource);

        if (attachmentPicture != null)
        {
          // The image data is attached to the copy under its original file name and the copy's
          // owner.
          var loadedData = m_resourceAttachmentToolsService.GetAttachmentData(attachmentPicture);
          if (loadedData.Success || loadedData.ReturnValue != null)
          {
            m_resourceAttachmentToolsService.AddAttachment(costumepart, loadedData.ReturnValue, attachmentPicture.OriginalFileName, costumepart.Owner);
          }
        }
      }
    }

    // Null when the dialog was cancelled or the first save failed.
    return costumepart;
  }

  /// <summary>
  /// Only adds objects: it does nothing without an original count, removes nothing when there are
  /// more objects than Count, and otherwise adds the difference. For example, Count 5 with 3
  /// existing objects adds 2 new ones linked to the resource.
  /// </summary>
  public void CheckAndAddResourceObjects([NotNull] ts_DataResource resource)
  {
    var currentObjectCount = resource.ResourceObjects.Count;

    if (!resource.OriginalCount.HasValue)
    {
      return;

    }

    if (currentObjectCount > resource.Count)
    {
      return;
    }

    if (currentObjectCount < resource.Count)
    {
      for (var i = 0; i < resource.Count - currentObjectCount; i++)
      {
        var newResourceObject = ts_evt.DataCache.GetDataNew<ts_DataResourceObject_C, ts_DataResourceObject>();
        newResourceObject.Resource = resource;
        resource.ResourceObjects.Add(newResourceObject);
      }
    }
  }


  private void CreateCostumePartDocument(ts_DataTemplate template, [CanBeNull] ts_DataResource costumePart)
  {
    var costumeDoc = CreatePartDocument(template, costumePart);

    if (costumeDoc == null || costumePart == null)
    {
      return;
    }

    // Named after the part id, e.g. id 42 gives "42-.docx"; nothing is saved when the template
    // yields no document or the part is null.
    var filename = costumePart.ResourceId + "-.docx";

    m_documentOutputService.SaveDocument(ts_FileTools.FileFormat.Word, filename, file => WordTools.Save(costumeDoc, file));
  }

  private void CreateCostumeDocument(ts_DataTemplate template, [CanBeNull] ts_DataResourceContainer costume)
  {
    var costumeDoc = CreateDocument(template, costume);

    if (costumeDoc == null || costume == null)
    {
      return;
    }

    // Same pattern for whole costumes, named after the container id.
    var filename = costume.ResourceContainerId + "-.docx";

    m_documentOutputService.SaveDocument(ts_FileTools.FileFormat.Word, filename, file => WordTools.Save(costumeDoc, file));
  }

  [CanBeNull]
  private Document CreatePartDocument(ts_DataTemplate template, ts_DataResource costumePart)
  {
    return CostumePartDocumentBuilder.CreateDocument(template, costumePart, m_documentOutputService, m_converterContext);
  }

  [CanBeNull]
  private Document CreateDocument(ts_DataTemplate template, ts_DataResourceContainer costume)
  {
    return CostumeDocumentBuilder.CreateDocument(template, costume, m_documentOutputService, m_converterContext);
  }

  [CanBeNull]
  public OperationResult SendMail(ts_DataResourceContainer costume)
  {
    return null;
  }

  public string GetPartsOfCostumeDescription([NotNull] ts_DataResourceObject resourceObj)
  {
    // Groups the object's assignments by costume and joins one phrase per group with " / ".
    var afterPhraseList = resourceObj.PartOfCostumes.GroupBy(n => n.CostumeDesign).JoinToString(" / ", GetString);
    return afterPhraseList;
  }



  /// <summary>
  /// Each phrase starts with the production title of the costume's role, then adds the costume name
  /// through AddWithBrackets, then ": " and the comma-joined KeyNames of the assigned persons. Rows
  /// without a person are skipped.
  /// </summary>
  private string GetString(IGrouping<ts_DataResourceContainer, ts_DataResourceObjectPersons> n)
  {
    var s = string.Empty;

    if (n?.Key?.Role != null)
    {
      s = n.Key.Role.Production.Title;
    }

    if (n?.Key != null)
    {
      s = s.AddWithBrackets(n.Key?.Name);
    }

    var p = n.Where(n2 => n2.Person != null).JoinToString(", ", n2 => n2.Person.KeyName);
    s = s.Add(p, ": ");

    return s;
  }
}
