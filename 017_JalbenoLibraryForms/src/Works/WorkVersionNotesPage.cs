/*
 * Lets a user view and edit the note resources of one work version in two linked grids. The upper
 * grid gives each score type two columns: an even count column and an odd description column. Its
 * rows come from the work version's resources for each linked note resource type, plus a
 * placeholder row for each required type that has none. Selecting a cell in the upper grid loads
 * that resource's objects into the lower grid. Editing a count, using the context menu or the
 * toolbar creates, saves or deletes resources through the library service and then redraws the
 * affected cells. Setting PageModel must happen first, because almost every handler reads the work
 * version it stores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using C1.Win.C1FlexGrid;
using Jalbeno.Core;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.Core.Forms.Views;
using Jalbeno.Core.FieldConverter.Settings;
using Jalbeno.Core.Forms.FilePreview;
using Jalbeno.Core.Forms.MasterData;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Services;
using Jalbeno.Core.Settings;
using Jalbeno.Core.Documents;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Tools;
using Jalbeno.Library.Converter;
using Jalbeno.Library.Forms.Notes;
using Jalbeno.Library.Forms.Properties;
using Jalbeno.Library.Works;
using Jalbeno.Framework;
using Cursor = System.Windows.Forms.Cursor;

namespace Jalbeno.Library.Forms.Works
{
    /// <summary>
    /// Page that allows modification of note resources of a specified work version.
    /// </summary>
    public partial class WorkVersionNotesPage : UserControl, IWorkVersionPage
    {
        /// <summary>
        /// User setting for the lower grid's column layout. The constructor restores it once all
        /// columns exist, and OnBeforeClosing writes it back.
        /// </summary>
        private static readonly SettingsInfo ColumnsSettingsInfo = new SettingsInfo {Section = "NotesPage", Key = "ColumnSettings"};
        /// <summary>
        /// User setting for the splitter between the upper grid and the lower area.
        /// WorkVersionNotesPage_Load restores it and OnBeforeClosing saves it.
        /// </summary>
        private static readonly SettingsInfo NotesRessourcesSplitterDistanceSettingsInfo = new SettingsInfo {Section = "NotesPage", Key = "NotesRessourcesSplitter"};
        /// <summary>
        /// User setting for the splitter between the lower grid and the additional-material text
        /// box, handled the same way as the one above.
        /// </summary>
        private static readonly SettingsInfo RessourcesTextSplitterSettingsInfo = new SettingsInfo {Section = "NotesPage", Key = "RessourcesTextSplitter"};
        /// <summary>
        /// User setting for the last confirmed object-creation parameters. It is loaded as the
        /// default each time the add-objects dialog opens and is saved only when that dialog is
        /// confirmed.
        /// </summary>
        private static readonly SettingsInfo ScoreResourceObjectCreationParametersSettingsInfo = new SettingsInfo {Section = "NotesPage", Key = "ScoreResourceObjectCreationParameters"};

        private readonly ISettingsService m_settingsService;
        private readonly IMessageService m_messageService;
        /// <summary>
        /// Performs deletes, label printing, automatic codes and bulk object creation, and holds
        /// the flag that decides whether the add-objects dialog opens automatically.
        /// </summary>
        private readonly ILibraryService m_libraryService;
        /// <summary>
        /// Decides at setup whether the attachment column and the attachments button are added, and
        /// is passed to the attachment viewer dialog.
        /// </summary>
        private readonly IScoreAttachmentPictureViewerController m_scoreAttachmentPictureViewerController;
        private readonly IEnumerable<IFilePreviewHandler> m_filePreviewHandlers;
        /// <summary>
        /// Evaluated once in the constructor. It gates adding, editing and deleting objects in the
        /// lower grid and enabling the details menu item.
        /// </summary>
        private readonly bool m_userCanAddNewNoteResources;
        /// <summary>
        /// Set only through PageModel. Grid building, resource creation and export all read it
        /// without a null check.
        /// </summary>
        private ts_DataWorkVersion m_workVersion;

        private IContainer components;
        private ToolStrip toolStrip;
        private NotesGrid fgData;
        private ToolStripButton tsbtnSettings;
        private SplitContainer NotesResourcesSplitter;
        private ctrlDataClassGrid dcgNoteResources;
        private ToolStripButton tsbtn;
        private TextBox txtAdditionalMaterial;
        private Label lblAdditionalMaterial;
        private BindingSource bsData;
        private ToolStripButton tsbtnExport;
        private ContextMenuStrip cmsResources;
        private ToolStripMenuItem tsmiEditNote;
        private ToolStripMenuItem tsmiShowNoteResouceDetails;
        private SplitContainer RessourcesTextSplitter;
        private ToolStripButton tsbtnAddNoteResource;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem tsmiAddNoteResource;
        private ToolStripMenuItem tsmiAddScoreResourceObjects;
        private ToolStripMenuItem tsmiDeleteNoteResource;

        /// <summary>
        /// Creates a new instance of the class <see cref="WorkVersionNotesPage"/> 
        /// </summary>
        /// <param name="messageService">Message service instance. Must not be null.</param>
        /// <param name="settingsService">Settings service instance. Must not be null.</param>
        /// <param name="libraryService">Library service instance. Must not be null.</param>
        /// <param name="scoreAttachmentPictureViewerController">Score attachment picture viewer controller instance. Must not be null.</param>
        /// <param name="filePreviewHandlers">Collection of file preview handlers. Must not be null.</param>
        public WorkVersionNotesPage(
            IMessageService messageService,
            ISettingsService settingsService,
            ILibraryService libraryService,
            IScoreAttachmentPictureViewerController scoreAttachmentPictureViewerController,
            IEnumerable<IFilePreviewHandler> filePreviewHandlers)
        {
            m_messageService = messageService;
            m_libraryService = libraryService;
            m_settingsService = settingsService;
            m_scoreAttachmentPictureViewerController = scoreAttachmentPictureViewerController;
            m_filePreviewHandlers = filePreviewHandlers;
            InitializeComponent();

            // In design mode the page stops after creating its controls, so no styles, rights or
            // grid columns are set up.
            if (DesignUtilities.InDesignMode)
                return;

            // Count cells use a light background and left alignment. The style is based on the
            // grid's Normal style so it keeps the normal font.
            m_defaultCountStyle = fgData.Styles.Add("DefaultCountStyle", fgData.Styles.Normal);
            m_defaultCountStyle.BackColor = Color.AliceBlue;
            m_defaultCountStyle.TextAlign = TextAlignEnum.LeftCenter;

            // Derived from the default count style, so it keeps the background and alignment and
            // only changes the text colour. UpdateModelCellsCount uses it when the expected count
            // is matched or is unset.
            m_greenForeColorCountStyle = fgData.Styles.Add("GreenForeColorCountStyle", m_defaultCountStyle);
            m_greenForeColorCountStyle.ForeColor = Color.DarkGreen;

            // Computed before InitializeResourcesGrid, although only the later per-resource
            // refresh reads it.
            m_userCanAddNewNoteResources = CanAddNoteResource();

            tsbtnSettings.Image = ImageResources.gears;
            tsbtnExport.Image = ImageResources.ExportToFile_16x16;

            // Every lower-grid column is added here, and the saved column layout is applied,
            // before any data source is bound.
            InitializeResourcesGrid();

            // bound controls
            bsData.DataSource = typeof(ts_DataWorkVersion);
            // The binding source holds only the current work version, which PageModel puts there.
            // This binds the text box to its AdditionalMaterial property.
            txtAdditionalMaterial.DataBindings.Add("Text", bsData, "AdditionalMaterial");

            // setup default context menu
            dcgNoteResources.DataContextMenu.Items.Insert(0, new ToolStripSeparator());
            // Each item is inserted at index 0, so the last one inserted ends up on top. Starting
            // from the existing items, the menu becomes: details, separator, print, separator,
            // then the original entries.
            var printMenu = new ToolStripMenuItem
            {
                Text = Resources.WorkVersionNotesPage_PrintLabels,
                Image = ImageResources.GenericPrint
            };
            printMenu.Click += (sender, args) => PrintLabels();
            dcgNoteResources.DataContextMenu.Items.Insert(0, printMenu);
            dcgNoteResources.DataContextMenu.Items.Insert(0, new ToolStripSeparator());

            var detailsMenu = new ToolStripMenuItem {Text = Resources.WorkVersionNotesPage_ShowDetailsText};
            detailsMenu.Click += (sender, args) => ShowNoteResourceObjectDetails();
            dcgNoteResources.DataContextMenu.Items.Insert(0, detailsMenu);

            // Deleting a row in the lower grid is routed to the library service instead of the
            // grid's own delete.
            dcgNoteResources.CurrentDelete += dcgNoteResources_SelectedDataDelete;

            tsbtnAddNoteResource.Image = ImageResources.Add;
            tsmiAddNoteResource.Image = ImageResources.Add;
            tsmiDeleteNoteResource.Image = ImageResources.Delete;

        }

        /// <summary>
        /// Marks the delete as handled and reports whether the library service removed the object.
        /// The grid's own failure message is suppressed, so any feedback is left to the service.
        /// </summary>
        private void dcgNoteResources_SelectedDataDelete(object sender, DeleteDataEventArgs e)
        {
            e.SuppressFailMessage = true;
            e.Handled = true;
            e.Success = m_libraryService.DeleteNoteResourceObject((ts_DataNoteResourceObject)e.Data);
        }

        /// <summary>
        /// Prints labels for every selected row of the lower grid, skipping null entries. Nothing
        /// happens when no row is selected.
        /// </summary>
        private void PrintLabels()
        {
            var noteResourceObjects = dcgNoteResources.SelectedRows.Cast<ts_DataNoteResourceObject>().Where(n => n != null).ToList();
            if (noteResourceObjects.Count == 0)
                return;

            m_libraryService.PrintLabels(noteResourceObjects);
        }

        /// <summary>
        /// Opens the detail dialog for the current object only once it has been saved. A new,
        /// unsaved object gets an information message instead.
        /// </summary>
        private void ShowNoteResourceObjectDetails()
        {
            var noteResourceObject = (ts_DataNoteResourceObject)dcgNoteResources.Current;
            if (noteResourceObject == null)
                return;

            if (noteResourceObject.IsNew)
            {
                m_messageService.ShowInformation(Resources.WorkVersionNotesPage_ShowNoteResourceObjectDetails_SaveRequired);
                return;
            }

            var noteResourceObjectDetailsDialog = Dependency.Resolve<NoteResourceObjectDetailsDialog>();
            noteResourceObjectDetailsDialog.NoteResourceObject = noteResourceObject;
            noteResourceObjectDetailsDialog.ShowDialog(this);
        }

        /// <summary>
        /// Settings for the lower grid. New rows stay blocked until a resource is selected, and
        /// multi-select allows several rows to be printed together.
        /// </summary>
        private void InitializeResourcesGrid()
        {
            dcgNoteResources.AllowAddNew = false;
            dcgNoteResources.EnableDefaultCancelDialog = true;
            dcgNoteResources.EnableSmartSave = true;
            dcgNoteResources.MultiSelect = true;

            // The attachment column and button are added only when the attachment service is
            // available. The column shows the paper-clip image when GetAttachmentImageIndex
            // returns 0 and nothing when it returns -1.
            if (m_scoreAttachmentPictureViewerController.IsAttachmentServiceAvailable())
            {
                dcgNoteResources.Columns.Add(new UnboundImageGridColumn
                                             {
                                                 FieldName = "#Attachment#",
                                                 Caption = string.Empty,
                                                 DataType = typeof(int),
                                                 Width = 20,
                                                 ImageMap = new Dictionary<int, Image> {{0, ImageResources.PaperClip_12x12}},
                                                 GetImageMapId = GetAttachmentImageIndex
                                             });
                var attachmentsButton = new ToolStripButton(Resources.WorkVersionNotesPage_AttachmentsButtonCaption)
                                        {
                                            Image = ImageResources.PaperClip
                                        };
                attachmentsButton.Click += AttachmentsButtonOnClick;
                dcgNoteResources.HeaderStrip.Items.Add(attachmentsButton);
            }

            // The print button in the grid header runs the same path as the print item in the row
            // context menu.
            var tsbtnPrint = new ToolStripButton(Resources.WorkVersionNotesPage_PrintLabels, ImageResources.GenericPrint);
            tsbtnPrint.Click += tsbtnPrint_Click;
            dcgNoteResources.HeaderStrip.Items.Add(tsbtnPrint);

            dcgNoteResources.Columns.Add(new GridColumn("ResourceObjectId", Resources.WorkVersionNotesPage_IdColumnCaption, typeof(int), 70));
            dcgNoteResources.Columns.Add(new GridColumn("Name", Resources.WorkVersionNotesPage_NameColumnCaption, typeof(string)));
            dcgNoteResources.Columns.Add(new GridColumn("ResourceValue", Resources.WorkVersionNotesPage_ResourceValueColumnCaption, typeof(double)));
            dcgNoteResources.Columns.Add(new GridColumn("IsArranged", Resources.WorkVersionNotesPage_IsSignedColumnCaption, typeof(bool)));
            dcgNoteResources.Columns.Add(new GridColumn("IdentificationCode", Resources.WorkVersionNotesPage_IdentificationCodeColumnCaption, typeof(string)));

            // The automatic-code column appears only when a code format is configured. It is
            // computed for each row by the library service and is read-only.
            if (m_libraryService.IsAutomaticCodeFormatSetup())
            {
                dcgNoteResources.Columns.Add(new GridColumn("#AutomaticCode#", Resources.WorkVersionNotesPage_AutomaticCodeColumnCaption, typeof(string), o => GetAutomaticCode((ts_DataNoteResourceObject)o), null) { AllowEditing = false, Width = 200});
            }

            // Condition is picked from the cached damage-condition list, with auto-completion, and
            // may stay empty.
            dcgNoteResources.Columns.Add(new LookupGridColumn("Condition",
                                                              Resources.WorkVersionNotesPage_ConditionColumnCaption,
                                                              typeof(ts_DataResourceObjectCondition), -1,
                                                              new GridColumnLookupConfiguration
                                                              {
                                                                  AllowNull = true,
                                                                  AutoComplete = true,
                                                                  ColumnNames = "Name",
                                                                  DataSource = ts_evt.BasicCache.GetData_C<ts_DataResourceObjectCondition_C>(ts_BasicData.DamageCondition),
                                                                  DisplayMember = "Name"
                                                              }));
            dcgNoteResources.Columns.Add(new GridColumn("IsInactive", Resources.WorkVersionNotesPage_IsInactiveColumnCaption, typeof(bool)));
            dcgNoteResources.Columns.Add(new GridColumn("Note", Resources.WorkVersionNotesPage_NoteColumnCaption, typeof(string)));

            // Lets new rows be built with the resource of the upper-grid cell that is currently
            // selected.
            dcgNoteResources.AddingNew += NoteResourcesOnAddingNew;

            dcgNoteResources.HeaderStrip.Visible = true;

            // restore user settings
            var columnSettings = m_settingsService.GetUserSetting<List<FlexGridColumnSettings>>(ColumnsSettingsInfo, false);
            // Applied last so that the optional columns added above also receive their saved
            // layout.
            dcgNoteResources.ApplyColumnSettings(columnSettings);
        }

        private void tsbtnPrint_Click(object sender, EventArgs e)
        {
            PrintLabels();
        }

        /// <summary>
        /// Asks the library service for the generated code. The computed column and
        /// dcgNoteResources_AfterChanged both use it.
        /// </summary>
        private string GetAutomaticCode(ts_DataNoteResourceObject noteObject)
        {
            return m_libraryService.GetAutomaticCode(noteObject);
        }

        /// <summary>
        /// Attachments can be viewed only for an object that has been saved. After the dialog
        /// closes, the object's cached attachment flag is removed so the paper clip is re-checked
        /// on the next paint.
        /// </summary>
        private void AttachmentsButtonOnClick(object sender, EventArgs eventArgs)
        {
            var noteResourceObject = dcgNoteResources.Current as ts_DataNoteResourceObject;
            if (noteResourceObject == null || noteResourceObject.IsNew)
                return;

            using (var dialog = new AttachmentViewerDialog(m_messageService, m_scoreAttachmentPictureViewerController, m_filePreviewHandlers)
                                {
                                    Text = string.Format(Resources.WorkVersionNotesPage_AttachmentViewerDialogCaption, noteResourceObject.DisplayName),
                                    AttachmentParentId = noteResourceObject.ResourceObjectId
                                })
            {
                dialog.ShowDialog(this);
            }
            m_hasAttachmentsCache.Remove(noteResourceObject.ResourceObjectId);
        }

        /// <summary>
        /// Caches, by resource object id, whether each object has at least one attachment, so the
        /// image column does not query the database on every repaint. The lower-grid refresh clears
        /// it.
        /// </summary>
        private readonly Dictionary<int, bool> m_hasAttachmentsCache = new Dictionary<int, bool>();
        /// <summary>
        /// Returns 0 for the paper-clip image and -1 for no image. Null or unsaved objects always
        /// get -1. Otherwise the attachment list is loaded once per id and its result is cached.
        /// </summary>
        private int GetAttachmentImageIndex(object arg)
        {
            var noteResourceObject = arg as ts_DataNoteResourceObject;
            if (noteResourceObject == null || noteResourceObject.IsNew)
                return -1;

            bool hasAttachments;
            if (!m_hasAttachmentsCache.TryGetValue(noteResourceObject.ResourceObjectId, out hasAttachments))
            {
                hasAttachments = new ts_DataResourceObjectAttachment_C(ts_evt.aktConnection, noteResourceObject).Count > 0;
                m_hasAttachmentsCache[noteResourceObject.ResourceObjectId] = hasAttachments;
            }

            return hasAttachments ? 0 : -1;
        }

        /// <summary>
        /// Creates the new lower-grid row and links it to the resource behind the selected
        /// upper-grid cell. If that cell has no resource yet, GetScoreResource creates and saves
        /// one first. If no resource slot is selected, Resource is set to null.
        /// </summary>
        private void NoteResourcesOnAddingNew([NotNull] object sender, [NotNull] AddingNewEventArgs addingNewEventArgs)
        {
            var resource = GetScoreResource(fgData.Row, fgData.Col);
            var noteResourceObject = ts_evt.DataCache.GetDataNew<ts_DataNoteResourceObject_C, ts_DataNoteResourceObject>();
            noteResourceObject.Resource = resource;
            addingNewEventArgs.NewObject = noteResourceObject;
        }

        [CanBeNull]
        private ts_DataNoteResource GetScoreResource(int row, int col)
        {
            var model = GetNoteResourceModel(row, col);
            if (model == null)
                return null;

            if (model.NoteResource == null)
            {
                // A new resource is saved at once and added to the work version. The cached
                // note-resource list is then evicted so later reads reload it, and the slot's two
                // cells are redrawn.
                model.NoteResource = GetNewNoteResource(model.NoteResourceType);
                model.NoteResource.Save();
                m_workVersion.NoteResource.Add(model.NoteResource);
                ts_evt.BasicCache.Remove(ts_BasicData.NoteResource);

                UpdateModelCells(model);
            }

            return model.NoteResource;
        }

        /// <summary>
        /// Rebuilds the whole upper grid from the work version, starting from zero rows and zero
        /// columns. Each score type gets a count column of width 31 and a description column that
        /// fills the remaining width.
        /// </summary>
        private void InitializeGrid()
        {
            var scoreTypes = new ts_DataScoreType_C(ts_evt.aktConnection, true);

            fgData.Cols.Count = 0;
            fgData.Rows.Count = 0;

            fgData.AllowAddNew = false;
            // Editing depends on the user's write right on library resources. The add button, the
            // context menu, the arrange button and deleting all follow this same flag.
            fgData.AllowEditing = ts_evt.Security.User.CanWriteResources(ts_Module.Library);
            tsbtnAddNoteResource.Enabled = fgData.AllowEditing;
            cmsResources.Enabled = fgData.AllowEditing;
            tsbtn.Enabled = fgData.AllowEditing;
            fgData.AllowDelete = fgData.AllowEditing;
            fgData.SelectionMode = SelectionModeEnum.Cell;
            fgData.AllowMerging = AllowMergingEnum.Custom;
            fgData.AllowResizing = AllowResizingEnum.ColumnsUniform;

            // Example: three score types give six columns, 0 to 5. Columns 0, 2 and 4 hold counts
            // and columns 1, 3 and 5 hold descriptions.
            fgData.Cols.Count = scoreTypes.Count * 2;

            // The height comes from the score type that needs the most rows, plus one header row.
            // Without score types the grid stays empty.
            fgData.Rows.Count = scoreTypes.Count == 0 ? 0 : scoreTypes.Max(GetRowCount) + 1;
            fgData.ExtendLastCol = true;
            fgData.AllowMergingFixed = AllowMergingEnum.Custom;

            int col = 0;
            foreach (ts_DataScoreType scoreType in scoreTypes)
            {
                // Column 0's width is set before GetColumnWidthForAutoFill runs, because that
                // method treats it as the width of every count column.
                fgData.Cols[col].Width = 31;
                fgData.Cols[col + 1].Width = GetColumnWidthForAutoFill();

                // Row 0 shows the score type name above both of its columns. Its user data holds
                // the score type, which GetScoreGroup reads back.
                fgData.SetData(0, col, scoreType.Name);
                fgData.SetUserData(0, col, scoreType);

                fgData.SetData(0, col + 1, scoreType.Name);
                fgData.SetUserData(0, col + 1, scoreType);

                var noteResourceTypeLinks = scoreType.GetNoteResourceLinks();
                // Rows for this score type start at 1, directly below the header.
                int i = 1;
                foreach (var noteResourceTypeLink in noteResourceTypeLinks)
                {
                    var noteResourceType = noteResourceTypeLink.ResourceType;
                    var noteResources = m_workVersion.GetResources(noteResourceType);
                    if (noteResources.Count == 0)
                    {
                        // A required type without resources still gets a placeholder row. Its
                        // count cell is left empty and its description cell carries the type, so a
                        // count typed there can create the resource. Optional types without
                        // resources get no row.
                        if (!noteResourceTypeLink.IsOptional)
                        {
                            string cellValue = GetNoteResourceTypeCellValue(null, noteResourceType);
                            fgData.SetData(i, col + 1, cellValue);
                            fgData.SetUserData(i, col + 1, noteResourceType);
                            i++;
                        }
                    }
                    else
                    {
                        // Each existing resource of the type gets its own row. This is how several
                        // resources of one type appear one below another.
                        foreach (var noteResource in noteResources)
                        {
                            UpdateModelCellsCount(i, col, noteResource);
                            UpdateModelDescription(i, col, noteResource, noteResourceType);
                            i++;
                        }
                    }
                }

                // Moves on to the next pair of columns.
                col += 2;
            }

            // The header row is made fixed only after filling, and from then on BeforeEdit and
            // GetNoteResourceModel treat it as not editable.
            fgData.Rows.Fixed = 1;
        }

        /// <summary>
        /// Stores the resource in the count cell's user data and shows a count there. Active
        /// objects are those not marked inactive. Example: an expected Count of 5 with 3 active
        /// objects shows "3/5". A Count of 5 with no active objects shows 5. A Count of 0, or any
        /// Count equal to the active number, shows the active number in green.
        /// </summary>
        private void UpdateModelCellsCount(int row, int col, [CanBeNull] ts_DataNoteResource resource)
        {
            fgData.SetUserData(row, col, resource);

            if (resource == null)
            {
                fgData.SetData(row, col, null);
                fgData.SetCellStyle(row, col, m_defaultCountStyle);
                return;
            }

            var uncanceledObjectCount = resource.NoteResourceObjects.Count(n => !n.IsInactive);

            if (resource.Count == 0 || resource.Count == uncanceledObjectCount)
            {
                fgData.SetData(row, col, uncanceledObjectCount);
                fgData.SetCellStyle(row, col, m_greenForeColorCountStyle);
            }
            else if (resource.Count != uncanceledObjectCount && uncanceledObjectCount != 0)
            {
                fgData.SetData(row, col, uncanceledObjectCount + "/" + (resource.Count));
                fgData.SetCellStyle(row, col, m_defaultCountStyle);
            }
            else
            {
                fgData.SetData(row, col, resource.Count);
                fgData.SetCellStyle(row, col, m_defaultCountStyle);
            }
        }

        /// <summary>
        /// Writes the description text into the odd column next to the count cell and stores the
        /// type in its user data. GetNoteResourceModel uses that type to recognise a resource slot.
        /// </summary>
        private void UpdateModelDescription(int row, int col, ts_DataNoteResource resource, ts_DataNoteResourceType noteResourceType)
        {
            string cellValue = GetNoteResourceTypeCellValue(resource, noteResourceType);
            fgData.SetData(row, col + 1, cellValue);
            fgData.SetUserData(row, col + 1, noteResourceType);
        }

        /// <summary>
        /// Sums the rows each linked type needs for this score type. Example: one type with two
        /// resources, one optional type with none and one required type with none give 2 + 0 + 1 =
        /// 3 rows.
        /// </summary>
        private int GetRowCount(ts_DataScoreType scoreType)
        {
            return scoreType.GetNoteResourceLinks().Aggregate(0, (i, link) => i + GetRowCount(link));
        }

        /// <summary>
        /// A type uses one row per existing resource. With no resources it uses one placeholder row
        /// when required and none when optional. InitializeGrid follows the same rule when it fills
        /// the rows.
        /// </summary>
        private int GetRowCount(ts_DataScoreTypeResourceType link)
        {
            var noteResourceType = link.ResourceType;
            var resources = m_workVersion.GetResources(noteResourceType);
            if (resources.Count != 0)
                return resources.Count;

            if (link.IsOptional)
                return 0;

            return 1;
        }


        #region IWorkVersionPage Members

        public string Caption
        {
            get { return Resources.WorkVersionNotesPage_Caption; }
        }

        public UserControl PageControl
        {
            get { return this; }
        }

        /// <summary>
        /// Setting the model stores the work version, rebinds the additional-material text box to
        /// it and rebuilds the upper grid. The value must be a ts_DataWorkVersion, because the cast
        /// fails otherwise.
        /// </summary>
        public object PageModel
        {
            get { return m_workVersion; }
            set
            {
                m_workVersion = (ts_DataWorkVersion)value;
                bsData.Clear();
                bsData.Add(m_workVersion);
                InitializeGrid();
            }
        }

        /// <summary>
        /// Saves the lower grid's column layout and both splitter positions. Closing is never
        /// cancelled here.
        /// </summary>
        public void OnBeforeClosing(CancelEventArgs args)
        {
            // save user settings
            var columnSettings = dcgNoteResources.GetColumnSettings();
            m_settingsService.SetUserSetting(ColumnsSettingsInfo, columnSettings);
            m_settingsService.SetUserSetting(NotesRessourcesSplitterDistanceSettingsInfo, NotesResourcesSplitter.SplitterDistance);
            m_settingsService.SetUserSetting(RessourcesTextSplitterSettingsInfo, RessourcesTextSplitter.SplitterDistance);
        }

        public void OnClose()
        {
        }

        public void RequestRefresh()
        {
        }

        /// <summary>
        /// Fixed position of this page among the work-version pages.
        /// </summary>
        public int OrderIndex
        {
            get { return 10; }
        }

        /// <summary>
        /// Only count cells in body rows can be edited. Header rows and odd description columns are
        /// refused. An even column is also refused when its neighbour carries no resource type,
        /// which happens in the empty rows below a shorter score type.
        /// </summary>
        private void fgData_BeforeEdit([NotNull] object sender, [NotNull] RowColEventArgs e)
        {
            if (e.Row < fgData.Rows.Fixed)
            {
                e.Cancel = true;
                return;
            }

            if (e.Col % 2 != 0)
            {
                e.Cancel = true;
                return;
            }

            var userData = fgData.GetUserData(e.Row, e.Col + 1);
            if (!(userData is ts_DataNoteResourceType))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// An empty value or the text "0" deletes the resource behind the cell. A value that parses
        /// as an integer in the current culture becomes the new expected count. Any other value is
        /// ignored.
        /// </summary>
        private void fgData_AfterEdit([NotNull] object sender, [NotNull] RowColEventArgs e)
        {
            var editorValue = fgData.GetData(e.Row, e.Col);
            if (editorValue == null || Equals(editorValue, string.Empty) || Equals(editorValue, "0"))
            {
                DeleteResource(e.Row, e.Col);
                return;
            }

            int number;
            if (!int.TryParse(editorValue.ToString(), NumberStyles.Integer, CultureInfo.CurrentCulture, out number))
                return;

            SaveCountValue(e.Row, e.Col, number);
        }

        /// <summary>
        /// Stores a new expected count for the cell's resource, creating the resource first when
        /// the slot has none. The difference is measured against the active objects before the
        /// change. Example: 2 active objects and a new count of 5 give a difference of 3. When the
        /// automatic dialog is enabled, it then opens with Count set to 3.
        /// </summary>
        private void SaveCountValue(int row, int col, int number)
        {
            NoteResourceModel model = GetNoteResourceModel(row, col);
            if (model == null)
                return;


            if (model.NoteResource == null)
            {
                // Unlike GetScoreResource, the new resource is not saved here. The Save call below
                // stores it together with the new count.
                model.NoteResource = GetNewNoteResource(model.NoteResourceType);
                m_workVersion.NoteResource.Add(model.NoteResource);
                ts_evt.BasicCache.Remove(ts_BasicData.NoteResource);

            }

            // create new object depending on difference between new and old value
            var difference = number - model.NoteResource.NoteResourceObjects.Count(n => !n.IsInactive);
            model.NoteResource.Count = number;

            model.NoteResource.Save();

            UpdateModelCells(model);

            if (ShowAddScoreResourceObjectDialog && difference > 0)
            {
                var parameters = LoadDefaultScoreResourceObjectCreationParameters();
                parameters.Count = difference;
                if (AddScoreResourceObjects(model.NoteResource, parameters))
                {
                    // The lower grid is reloaded only if it still shows this slot, meaning the
                    // user has not moved to another cell meanwhile.
                    if (GetNoteResourceModel(fgData.Row, fgData.Col) == model)
                    {
                        UpdateResourceNotesObjectGrid(model);
                    }

                    // Redraws the count cell so it includes the objects just created.
                    UpdateModelCellsCount(row, col, model.NoteResource);
                }
            }
        }

        /// <summary>
        /// Reads the library service's flag. AddScoreResourceObjects writes back whatever the user
        /// chose in the dialog.
        /// </summary>
        private bool ShowAddScoreResourceObjectDialog
        {
            get { return m_libraryService.ShowAutomaticallyAddScoreResourceObjectsDialog; }
        }

        /// <summary>
        /// True when at least one of the user's group entries grants write access to resources in
        /// the library module. Only the count of matching groups is used.
        /// </summary>
        private bool CanAddNoteResource()
        {
            var groupsWithRight = ts_evt.Security.User.UserGroups.Where(n => n.PermissionArea == ts_DataPermission.ts_PermissionArea.Resource && n.OwnerGroup.Modul == ts_Module.Library && n.HasWriteRight).Select(n => n.OwnerGroup).OrderBy(g => g.Sort).ToHashSet();

            return groupsWithRight.Count > 0;
        }

        /// <summary>
        /// Builds an unsaved resource for the work version and type. With exactly one unlocked
        /// container on the work version, the resource goes into that container. Otherwise it is
        /// owned by the user's default library resource group, and an exception is thrown when the
        /// user has no such group. Example: two unlocked containers lead to the owner-group branch.
        /// </summary>
        private ts_DataNoteResource GetNewNoteResource(ts_DataNoteResourceType noteResourceType)
        {
            var resource = ts_evt.DataCache.GetDataNew<ts_DataNoteResource_C, ts_DataNoteResource>();
            resource.WorkVersion = m_workVersion;
            resource.ResourceType = noteResourceType;
            if (m_workVersion.ResourceContainers.Count(n => !n.IsLocked) == 1)
            {
                resource.ResourceContainer = m_workVersion.ResourceContainers.First(n => !n.IsLocked);
            }
            else
            {
                var ownerGroup = ts_evt.Security.User.GetDefaultGroup(ts_DataPermission.ts_PermissionArea.Resource,
                                                                      new[] {ts_Module.Library});
                if (ownerGroup == null)
                {
                    throw new Exception("No Library Group");
                }
                resource.Owner = ownerGroup;
            }

            return resource;
        }

        /// <summary>
        /// Redraws both cells of a slot from the model: the count and the description.
        /// </summary>
        private void UpdateModelCells(NoteResourceModel model)
        {
            UpdateModelCellsCount(model.RowIndex, model.NoteResourceColIndex, model.NoteResource);
            UpdateModelDescription(model.RowIndex, model.NoteResourceColIndex, model.NoteResource, model.NoteResourceType); ;
        }

        [NotNull]
        private string GetNoteResourceTypeCellValue([CanBeNull] ts_DataNoteResource noteResource, [NotNull] ts_DataNoteResourceType noteResourceType)
        {
            if (noteResource == null)
                return noteResourceType.Name;

            var cellValue = noteResourceType.Name;
            if (noteResource.ResourceContainer != null)
            {
                if (string.IsNullOrEmpty(noteResource.ResourceContainer.Code) && noteResource.ResourceContainer.Location != null)
                {
                    cellValue = noteResource.ResourceContainer.Location.ShortName.Add(cellValue, ": ");
                }
                else
                {
                    cellValue = noteResource.ResourceContainer.Code.Add(cellValue, ": ");
                }
            }
            else if (noteResource.Location != null)
            {
                cellValue = noteResource.Location.ShortName.Add(cellValue, ": ");
            }

            string textPart = string.Empty;
            if (noteResource.Publisher != null)
            {
                textPart = textPart.Add(noteResource.Publisher.KeyName, " | ");
            }

            if (!string.IsNullOrWhiteSpace(noteResource.Code))
            {
                textPart = textPart.Add(noteResource.Code, " | ");
            }

            if (!string.IsNullOrWhiteSpace(noteResource.Note))
            {
                textPart = textPart.Add(noteResource.Note, " | ");
            }

            return cellValue.AddWithBrackets(textPart);
        }

        /// <summary>
        /// Deletes the resource behind a cell through the library service. If the slot has no
        /// resource, nothing happens. On success the slot shows the empty count and the plain type
        /// name, and the lower grid is cleared.
        /// </summary>
        private void DeleteResource(int row, int col)
        {
            NoteResourceModel model = GetNoteResourceModel(row, col);
            if (model == null || model.NoteResource == null)
                return;

            if (DeleteResource(model))
            {
                model.NoteResource = null;
                UpdateModelCells(model);

                UpdateResourceNotesObjectGrid(model);
            }
        }

        /// <summary>
        /// Removes the resource from the work version only after the library service reports a
        /// successful delete. Returns false for a null model or a slot without a resource.
        /// </summary>
        private bool DeleteResource([CanBeNull] NoteResourceModel model)
        {
            if (model == null || model.NoteResource == null)
                return false;

            if (m_libraryService.DeleteNoteResource(model.NoteResource))
            {
                m_workVersion.NoteResource.Remove(model.NoteResource);
                return true;
            }

            return false;
        }

        private readonly CellStyle m_defaultCountStyle;
        private readonly CellStyle m_greenForeColorCountStyle;

        /// <summary>
        /// An empty editor text is accepted, and AfterEdit treats it as a delete. Text that does
        /// not parse as an integer in the current culture keeps the editor open.
        /// </summary>
        private void fgData_ValidateEdit([NotNull] object sender, [NotNull] ValidateEditEventArgs e)
        {
            string text = fgData.Editor.Text;
            if (string.IsNullOrEmpty(text))
                return;

            int number;
            if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out number))
                e.Cancel = true;
        }

        /// <summary>
        /// Ends any open edit, opens the master-data editor for score types and note resource
        /// types, and then rebuilds the grid whatever the dialog returns, so renamed or relinked
        /// types appear.
        /// </summary>
        private void tsbtnSettings_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            fgData.FinishEditing();
            var dialog = new SimpleMasterDataDialog
                          {
                              DataTypes = new[]
                                          {
                                              new DataTypeNodeInfo {ModuleFilter = ts_Module.Library, DataType = typeof(ts_DataScoreType_C)},
                                              new DataTypeNodeInfo {ModuleFilter = ts_Module.Library, DataType = typeof(ts_DataNoteResourceType_C)}
                                          },
                              ModuleFilter = ts_Module.Library,
                              Text = Resources.WorkVersionNotesPage_EditSettingsDialogCaption,
                              SuppressRelations = new[] {typeof(ts_DataNoteResourceType)}
                          };
            dialog.ShowDialog();

            InitializeGrid();
        }

        /// <summary>
        /// Each cell change in the upper grid reloads the lower grid for the newly selected slot.
        /// If the cell is not a slot, the lower grid is emptied.
        /// </summary>
        private void fgData_RowColChange([NotNull] object sender, [NotNull] EventArgs e)
        {
            var model = GetNoteResourceModel(fgData.Row, fgData.Col);
            UpdateResourceNotesObjectGrid(model);
        }

        /// <summary>
        /// Clears the attachment cache and shows either nothing, with every action blocked, or the
        /// objects of the given slot's resource.
        /// </summary>
        private void UpdateResourceNotesObjectGrid([CanBeNull] NoteResourceModel model)
        {
            m_hasAttachmentsCache.Clear();
            if (model == null)
            {
                dcgNoteResources.DataSource = null;
                dcgNoteResources.AllowAddNew = false;
                dcgNoteResources.AllowEditing = false;
                dcgNoteResources.AllowDelete = false;
            }
            else
                UpdateResourceNotesObjectGrid(model.NoteResource);
        }

        /// <summary>
        /// For a slot without a resource, the old list's change handler is detached and the grid is
        /// emptied. Adding, editing and deleting then stay allowed only if editing was already
        /// allowed and the user may add resources. AllowEditing is assigned before AllowDelete, so
        /// AllowDelete uses the new value.
        /// </summary>
        private void UpdateResourceNotesObjectGrid([CanBeNull] ts_DataNoteResource scoreResource)
        {
            m_hasAttachmentsCache.Clear();
            if (scoreResource == null)
            {
                var oldNoteObjects = dcgNoteResources.DataSource as BindingList<ts_DataNoteResourceObject>;
                if (oldNoteObjects != null)
                {
                    oldNoteObjects.ListChanged -= NoteResourceObjectsOnListChanged;
                }

                dcgNoteResources.DataSource = null;
                dcgNoteResources.AllowAddNew = dcgNoteResources.AllowEditing && m_userCanAddNewNoteResources;
                dcgNoteResources.AllowAddNew = dcgNoteResources.AllowEditing && m_userCanAddNewNoteResources;
                dcgNoteResources.AllowEditing = dcgNoteResources.AllowEditing && m_userCanAddNewNoteResources;
                dcgNoteResources.AllowDelete = dcgNoteResources.AllowEditing && m_userCanAddNewNoteResources;
            }
            else
            {
                // The objects are wrapped in a binding list whose changes redraw the upper-grid
                // slot. Adding, editing and deleting are allowed only for an unlocked resource
                // when the user may add resources.
                var noteObjects = new BindingList<ts_DataNoteResourceObject>(scoreResource.NoteResourceObjects);
                noteObjects.ListChanged += NoteResourceObjectsOnListChanged;
                dcgNoteResources.DataSource = noteObjects;
                dcgNoteResources.AllowAddNew = !scoreResource.IsLocked && m_userCanAddNewNoteResources;
                dcgNoteResources.AllowAddNew = !scoreResource.IsLocked && m_userCanAddNewNoteResources;
                dcgNoteResources.AllowEditing = !scoreResource.IsLocked && m_userCanAddNewNoteResources;
                dcgNoteResources.AllowDelete = !scoreResource.IsLocked && m_userCanAddNewNoteResources;
            }
        }

        /// <summary>
        /// Any add, delete or change in the lower grid's list redraws the selected slot, so its
        /// count of active objects stays current.
        /// </summary>
        private void NoteResourceObjectsOnListChanged(object sender, ListChangedEventArgs listChangedEventArgs)
        {
            UpdateCurrentModelCells();
        }

        private void UpdateCurrentModelCells()
        {
            var model = GetNoteResourceModel(fgData.Row, fgData.Col);
            if (model != null)
            {
                UpdateModelCells(model);
            }
        }

        /// <summary>
        /// The upper-grid selection cannot move while the lower grid holds changes that fail to
        /// save.
        /// </summary>
        private void fgData_BeforeRowColChange([NotNull] object sender, [NotNull] RangeEventArgs e)
        {
            e.Cancel = !dcgNoteResources.TrySaveUnsavedData();
        }

        public OperationResult CanSave
        {
            get { return OperationResult.Succeeded(); }
        }

        /// <summary>
        /// Reports changes only while one of the grids has an open edit. Saved data counts as no
        /// change.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                if (fgData.Editor != null || dcgNoteResources.IsEditing)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// First ends the upper grid's edit, which can save a count through AfterEdit, and then
        /// saves pending lower-grid rows. Each failure returns an empty failure message.
        /// </summary>
        public OperationResult Save()
        {
            if (fgData.FinishEditing() == false)
                return OperationResult.Failed(string.Empty);

            if (dcgNoteResources.TrySaveUnsavedData() == false)
                return OperationResult.Failed(string.Empty);

            return OperationResult.Succeeded();
        }

        #endregion

        /// <summary>
        /// Loads every object of the work version from the database, marks it as arranged and saves
        /// it. The first failed save shows its message and stops the loop, and the objects saved
        /// before it stay saved. The lower grid is then reloaded to show the new flags.
        /// </summary>
        private void tsbtnSetIsArranged_Click(object sender, EventArgs e)
        {
            foreach (var noteResourceObject in new ts_DataNoteResourceObject_C(ts_evt.aktConnection, m_workVersion))
            {
                noteResourceObject.IsArranged = true;
                string message;
                if (!noteResourceObject.Save(out message))
                {
                    m_messageService.ShowError(message);
                    return;
                }
            }

            var model = GetNoteResourceModel(fgData.Row, fgData.Col);
            UpdateResourceNotesObjectGrid(model);
        }

        /// <summary>
        /// Exports the work version's resources to a spreadsheet through a template the user picks.
        /// A null template means the selector was cancelled.
        /// </summary>
        private void tsbtnExport_Click(object sender, EventArgs e)
        {
            var result = SelectTemplateDialog.ShowTemplateSelector(tsReportType.WorkVersionNotes,
                                                                   ts_FileTools.FileFormat.XLS);

            // chancel pressed
            if (result.Template == null)
                return;

            var template = result.Template;
            var service = Dependency.Resolve<IDocumentOutputService>();
            // The callback receives the target file name chosen by the output service and writes
            // the export there.
            service.SaveDocument(ts_FileTools.FileFormat.XLS, "Library", "export", template.FileName, (name) =>
            {
                var resources = m_workVersion.NoteResource;
                LibraryTools.ExportWorkVersionNotes(new WorkVersionNotesData {Notes = resources.ToList(), WorkVersion = m_workVersion}, template, name);
            }, false);
        }

        /// <summary>
        /// Edits the note of the slot stored by the last mouse-down. The input box is prefilled
        /// with the current note, or left empty when there is no resource. If needed, a resource is
        /// created, and it is saved together with the note.
        /// </summary>
        private void tsmiEditNote_Click(object sender, EventArgs e)
        {
            var model = cmsResources.Tag as NoteResourceModel;
            if (model == null)
                return;

            bool cancelPressed;
            string note = InputBox.ShowInputBox(model.NoteResource == null ? string.Empty : model.NoteResource.Note, string.Format(Resources.WorkVersionNotesPage_ChangeNoteDialogText, model.NoteResourceType.Name), Resources.WorkVersionNotesPage_ChangeNoteDialogTitle, out cancelPressed);

            if (cancelPressed)
                return;

            if (model.NoteResource == null)
            {
                model.NoteResource = GetNewNoteResource(model.NoteResourceType);
                m_workVersion.NoteResource.Add(model.NoteResource);
                ts_evt.BasicCache.Remove(ts_BasicData.NoteResource);
            }

            model.NoteResource.Note = note;
            model.NoteResource.Save();

            UpdateModelCells(model);
        }

        /// <summary>
        /// Stores the slot under the current cell in the context menu's Tag for tsmiEditNote_Click
        /// and ShowNoteResourceDetails. An even column is moved to its odd neighbour first, and
        /// GetNoteResourceModel maps the pair back to the even column. The menu is shown only for
        /// the right button, with the resource items enabled only on a slot.
        /// </summary>
        private void fgData_MouseDown(object sender, MouseEventArgs e)
        {
            int col = fgData.Col;
            int row = fgData.Row;
            if (col % 2 == 0)
            {
                col++;
            }

            var model = GetNoteResourceModel(row, col);
            cmsResources.Tag = model;
            if (e.Button != MouseButtons.Right)
                return;

            // show context menu
            tsmiEditNote.Enabled = model != null;
            tsmiShowNoteResouceDetails.Enabled = model != null;
            cmsResources.Show(fgData, e.Location);
        }

        [CanBeNull]
        private NoteResourceModel GetNoteResourceModel(int row, int col)
        {
            if (IsDataCell(row, col))
                return null;

            col = GetNoteResourceColumnIndex(col);

            var noteResourceType = fgData.GetUserData(row, col + 1) as ts_DataNoteResourceType;
            if (noteResourceType == null)
                return null;

            var model = new NoteResourceModel
                        {
                            NoteResource = fgData.GetUserData(row, col) as ts_DataNoteResource,
                            NoteResourceType = noteResourceType,
                            RowIndex = row,
                            NoteResourceColIndex = col
                        };
            return model;
        }

        /// <summary>
        /// Maps either column of a pair to its even count column. Example: 5 becomes 4, and 4 stays
        /// 4.
        /// </summary>
        private static int GetNoteResourceColumnIndex(int col)
        {
            if (col % 2 != 0)
            {
                col--;
            }
            return col;
        }

        /// <summary>
        /// Returns true when the cell lies in fixed or frozen rows or columns, or beyond the last
        /// row or column. GetNoteResourceModel returns null in that case.
        /// </summary>
        private bool IsDataCell(int row, int col)
        {
            if (col < (fgData.Cols.Fixed + fgData.Cols.Frozen))
                return true;

            if (col > (fgData.Cols.Count - 1))
                return true;

            if (row < (fgData.Rows.Fixed + fgData.Rows.Frozen))
                return true;

            if (row > (fgData.Rows.Count - 1))
                return true;
            return false;
        }

        /// <summary>
        /// The Delete key removes the selected slot's resource only while the grid allows deleting,
        /// which depends on the user's write right.
        /// </summary>
        private void fgData_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete || !fgData.AllowDelete)
                return;

            DeleteResource(fgData.Row, fgData.Col);
        }

        private void tsmiShowNoteResouceDetails_Click(object sender, EventArgs e)
        {
            ShowNoteResourceDetails();
        }

        /// <summary>
        /// Opens the detail dialog for the slot stored in the menu's Tag. For an empty slot, an
        /// unsaved resource is created, and only while editing is allowed. On OK the resource is
        /// saved and, if new, added to the work version. On cancel its changes are rejected.
        /// Example: an original count of 2 raised to 5 gives 3 copies to add, when the automatic
        /// dialog is enabled.
        /// </summary>
        private void ShowNoteResourceDetails()
        {
            var model = cmsResources.Tag as NoteResourceModel;
            if (model == null)
                return;

            ts_DataNoteResource resource = model.NoteResource;
            if (resource == null)
            {
                // create and edit a new resource only if editing is allowed
                if (!fgData.AllowEditing)
                    return;

                resource = GetNewNoteResource(model.NoteResourceType);
            }

            var dialog = Dependency.Resolve<NoteResourceDetailsDialog>();
            dialog.NoteResource = resource;
            int copiesToAdd = 0;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (ShowAddScoreResourceObjectDialog)
                {
                    if (resource.OriginalCount.HasValue)
                    {
                        copiesToAdd = resource.Count - resource.OriginalCount.Value;
                    }
                }
                // Read before Save, so the add-to-work-version decision uses the state from before
                // saving.
                bool isNew = resource.IsNew;
                resource.Save();
                model.NoteResource = resource;

                if (isNew)
                {
                    m_workVersion.NoteResource.Add(resource);
                    ts_evt.BasicCache.Remove(ts_BasicData.NoteResource);
                }
            }
            else
            {
                resource.RejectChanges();
            }

            UpdateModelCells(model);

            if (copiesToAdd > 0)
            {
                var parameters = LoadDefaultScoreResourceObjectCreationParameters();
                parameters.Count = copiesToAdd;
                if (AddScoreResourceObjects(resource, parameters) && GetNoteResourceModel(fgData.Row, fgData.Col) == model)
                {
                    UpdateResourceNotesObjectGrid(model);
                }
            }
        }

        /// <summary>
        /// Toolbar route into AddNoteResource. The context-menu item uses the same method.
        /// </summary>
        private void tsbtnAddNoteResource_Click(object sender, EventArgs e)
        {
            AddNoteResource();
        }

        /// <summary>
        /// Adds another resource to the score type of the current column. The chosen type is saved
        /// and added at once, then its details are edited. OK may also create objects for the full
        /// Count. Cancel rejects the unsaved edits on the resource that was already stored. The
        /// grid is rebuilt so the new row appears, and its cell is selected.
        /// </summary>
        private void AddNoteResource()
        {
            ts_DataScoreType scoreType = GetScoreGroup(fgData.Col);
            if (scoreType == null)
                return;

            var dialog = new frmListSettings<ts_DataNoteResourceType>(scoreType.GetNoteResources())
                         {
                             Text = Resources.WorkVersionNotesPage_AddNoteResourceDialogText,
                             Caption = Resources.WorkVersionNotesPage_AddNoteResourceDialogCaption,
                             Description = Resources.WorkVersionNotesPage_AddNoteResourceDialogDescription
                         };

            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;

            // The dialog can return OK without a selection. The user is then told a category is
            // needed, and nothing is created.
            if (dialog.SelectedItem == null)
            {
                m_messageService.ShowInformation(Resources.WorkVersionNotesPage_AddNoteResource_NoCategory_Information);
                return;
            }

            var noteResource = GetNewNoteResource(dialog.SelectedItem);
            noteResource.Save();
            m_workVersion.NoteResource.Add(noteResource);
            ts_evt.BasicCache.Remove(ts_BasicData.NoteResource);

            var resourceDetailsdialog = Dependency.Resolve<NoteResourceDetailsDialog>();
            resourceDetailsdialog.NoteResource = noteResource;
            if (resourceDetailsdialog.ShowDialog(this) == DialogResult.OK)
            {
                noteResource.Save();
                if (ShowAddScoreResourceObjectDialog && noteResource.Count > 0)
                {
                    var parameters = LoadDefaultScoreResourceObjectCreationParameters();
                    parameters.Count = noteResource.Count;
                    AddScoreResourceObjects(noteResource, parameters);
                }
            }
            else
            {
                noteResource.RejectChanges();
            }

            InitializeGrid();

            SelectNoteResourceCell(noteResource);
        }

        [CanBeNull]
        private ts_DataScoreType GetScoreGroup(int col)
        {
            if (col < fgData.Cols.Fixed || col >= fgData.Cols.Count)
                return null;

            return fgData.GetUserData(0, col) as ts_DataScoreType;
        }

        private void tsmiAddNoteResource_Click(object sender, EventArgs e)
        {
            AddNoteResource();
        }

        /// <summary>
        /// Shares the width left after the count columns equally among the description columns,
        /// with a minimum of 115. Example: a client width of 800 with three pairs gives (800 - 3 ×
        /// 31) / 3 = 235. There must be at least one pair, because the number of pairs is the
        /// divisor.
        /// </summary>
        private int GetColumnWidthForAutoFill()
        {
            // auto fill width of the value columns, at least 115
            int numberOfValueColumns = fgData.Cols.Count / 2;
            int evaluatedWidth = (fgData.ClientSize.Width - fgData.Cols[0].Width * numberOfValueColumns) / numberOfValueColumns;
            return evaluatedWidth <= 115 ? 115 : evaluatedWidth;
        }

        /// <summary>
        /// Re-applies the fill width to every odd description column whenever the grid's layout
        /// changes, such as on resize. An empty grid returns early, which also avoids dividing by
        /// zero.
        /// </summary>
        private void fgData_Layout(object sender, LayoutEventArgs e)
        {
            if (fgData.Cols.Count == 0)
                return;

            var last = fgData.Cols.Count - 1;
            int width = GetColumnWidthForAutoFill();
            for (int i = 1; i <= last; i += 2)
            {
                fgData.Cols[i].WidthDisplay = width;
            }
        }

        /// <summary>
        /// Double-clicking a description cell in a body row opens the resource details. It uses the
        /// slot that the preceding mouse-down stored.
        /// </summary>
        private void fgData_DoubleClick(object sender, EventArgs e)
        {
            int row = fgData.Row;
            int col = fgData.Col;
            if (row < fgData.Rows.Fixed || col % 2 == 0)
                return;

            ShowNoteResourceDetails();
        }

        /// <summary>
        /// Snapshot of one upper-grid slot. It holds the resource (null when the slot is empty),
        /// the type, the row, and the even count column that the description column follows.
        /// </summary>
        private class NoteResourceModel
        {
            public ts_DataNoteResource NoteResource { get; set; }
            public ts_DataNoteResourceType NoteResourceType { get; set; }
            public int RowIndex { get; set; }
            public int NoteResourceColIndex { get; set; }
        }

        /// <summary>
        /// After a lower-grid object is saved, and only when a code format is configured, an empty
        /// name or identification code is filled with the automatic code if the service asks for
        /// it. The object is then saved again, which also happens when nothing was filled.
        /// </summary>
        private void dcgNoteResources_AfterChanged(object sender, AfterSaveEventArgs data)
        {
            var noteObject = (ts_DataNoteResourceObject) data.DataClass;
            if (noteObject == null || noteObject.IsDeleted)
                return;

            if (m_libraryService.IsAutomaticCodeFormatSetup())
            {
                if (noteObject.Name == string.Empty && m_libraryService.SetAutomaticCodeInName)
                {
                    noteObject.Name = GetAutomaticCode(noteObject);
                }
                if (noteObject.IdentificationCode == string.Empty && m_libraryService.SetAutomaticCodeInCode)
                {
                    noteObject.IdentificationCode = GetAutomaticCode(noteObject);
                }
                noteObject.Save();
            }
        }

        /// <summary>
        /// Ensures the selected slot has a saved resource, then opens the add-objects dialog with
        /// the last parameters. If it is confirmed, the slot's cells and the lower grid are
        /// refreshed.
        /// </summary>
        private void tsmiAddScoreResourceObjects_Click(object sender, EventArgs e)
        {
            ts_DataNoteResource scoreResource = GetScoreResource(fgData.Row, fgData.Col);
            if (scoreResource == null)
                return;

            // setup parameters
            var parameters = LoadDefaultScoreResourceObjectCreationParameters();

            if (AddScoreResourceObjects(scoreResource, parameters))
            {
                UpdateCurrentModelCells();

                UpdateResourceNotesObjectGrid(scoreResource);
            }
        }

        /// <summary>
        /// Returns the last confirmed parameters, or new defaults when none are stored. Callers may
        /// overwrite Count before use.
        /// </summary>
        private ScoreResourceObjectCreationParameters LoadDefaultScoreResourceObjectCreationParameters()
        {
            return m_settingsService.GetUserSetting(ScoreResourceObjectCreationParametersSettingsInfo, new ScoreResourceObjectCreationParameters(), false);
        }

        private void SaveDefaultScoreResourceObjectCreationParameters(ScoreResourceObjectCreationParameters parameters)
        {
            m_settingsService.SetUserSetting(ScoreResourceObjectCreationParametersSettingsInfo, parameters);
        }

        /// <summary>
        /// Opens the add-objects dialog and always keeps the user's choice about opening it
        /// automatically. Returns false only when the dialog is not confirmed. On confirm, the
        /// parameters become the new defaults and the service creates the objects. A failed
        /// creation shows a warning but still returns true.
        /// </summary>
        private bool AddScoreResourceObjects([NotNull] ts_DataNoteResource scoreResource, [NotNull] ScoreResourceObjectCreationParameters parameters)
        {
            var dialog = Dependency.Resolve<AddScoreResourceObjectsDialog>();
            dialog.Model = parameters;
            dialog.ShowAutomatically = ShowAddScoreResourceObjectDialog;

            var result = dialog.ShowDialog();

            SaveSettingShowAutomaticallyAddScoreResourceObjectsDialog(dialog.ShowAutomatically);

            if (result != DialogResult.OK)
                return false;

            SaveDefaultScoreResourceObjectCreationParameters(dialog.Model);


            if (!m_libraryService.AddScoreResourceObjects(scoreResource, dialog.Model))
                m_messageService.ShowWarning(Resources.WorkVersionNotesPage_AddScoreResourceObjectsFailed);

            return true;
        }

        private void SaveSettingShowAutomaticallyAddScoreResourceObjectsDialog(bool showAutomatically)
        {
            m_libraryService.ShowAutomaticallyAddScoreResourceObjectsDialog = showAutomatically;
        }

        /// <summary>
        /// Enables the details item for the current slot when the user may add resources or the
        /// slot already has one. Outside a slot the items keep their state from the mouse-down.
        /// </summary>
        private void cmsResources_Opening(object sender, CancelEventArgs e)
        {
            var model = GetNoteResourceModel(fgData.Row, fgData.Col);
            if(model == null)
                return;
            tsmiShowNoteResouceDetails.Enabled = m_userCanAddNewNoteResources || model.NoteResource != null;
        }

        /// <summary>
        /// Restores both splitter positions, using the current positions as fallbacks when nothing
        /// is saved.
        /// </summary>
        private void WorkVersionNotesPage_Load(object sender, EventArgs e)
        {
            NotesResourcesSplitter.SplitterDistance = m_settingsService.GetUserSetting(NotesRessourcesSplitterDistanceSettingsInfo, NotesResourcesSplitter.SplitterDistance, false);
            RessourcesTextSplitter.SplitterDistance = m_settingsService.GetUserSetting(RessourcesTextSplitterSettingsInfo, RessourcesTextSplitter.SplitterDistance, false);
        }

        /// <summary>
        /// Context-menu route to the same delete that the Delete key and clearing a count cell use.
        /// </summary>
        private void tsmiDeleteNoteResource_Click(object sender, EventArgs e)
        {
            DeleteResource(fgData.Row, fgData.Col);
        }

        /// <summary>
        /// Disposes the components container, which owns the binding source and the context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the toolbar, the context menu and the two nested splitters: the upper grid sits
        /// in the outer splitter's first panel, and the lower grid and the additional-material text
        /// box sit in the inner splitter's panels. It also wires the grid, menu and load event
        /// handlers described above. The button named tsbtn runs tsbtnSetIsArranged_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkVersionNotesPage));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbtnAddNoteResource = new System.Windows.Forms.ToolStripButton();
            this.tsbtn = new System.Windows.Forms.ToolStripButton();
            this.tsbtnExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnSettings = new System.Windows.Forms.ToolStripButton();
            this.NotesResourcesSplitter = new System.Windows.Forms.SplitContainer();
            this.fgData = new NotesGrid();
            this.RessourcesTextSplitter = new System.Windows.Forms.SplitContainer();
            this.dcgNoteResources = new Jalbeno.Core.Forms.Grid.ctrlDataClassGrid();
            this.txtAdditionalMaterial = new System.Windows.Forms.TextBox();
            this.lblAdditionalMaterial = new System.Windows.Forms.Label();
            this.bsData = new System.Windows.Forms.BindingSource(this.components);
            this.cmsResources = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiShowNoteResouceDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditNote = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteNoteResource = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAddNoteResource = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddScoreResourceObjects = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NotesResourcesSplitter)).BeginInit();
            this.NotesResourcesSplitter.Panel1.SuspendLayout();
            this.NotesResourcesSplitter.Panel2.SuspendLayout();
            this.NotesResourcesSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RessourcesTextSplitter)).BeginInit();
            this.RessourcesTextSplitter.Panel1.SuspendLayout();
            this.RessourcesTextSplitter.Panel2.SuspendLayout();
            this.RessourcesTextSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dcgNoteResources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsData)).BeginInit();
            this.cmsResources.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnAddNoteResource,
            this.tsbtn,
            this.tsbtnExport,
            this.toolStripSeparator1,
            this.tsbtnSettings});
            this.toolStrip.Name = "toolStrip";
            // 
            // tsbtnAddNoteResource
            // 
            resources.ApplyResources(this.tsbtnAddNoteResource, "tsbtnAddNoteResource");
            this.tsbtnAddNoteResource.Name = "tsbtnAddNoteResource";
            this.tsbtnAddNoteResource.Click += new System.EventHandler(this.tsbtnAddNoteResource_Click);
            // 
            // tsbtn
            // 
            this.tsbtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.tsbtn, "tsbtn");
            this.tsbtn.Name = "tsbtn";
            this.tsbtn.Click += new System.EventHandler(this.tsbtnSetIsArranged_Click);
            // 
            // tsbtnExport
            // 
            resources.ApplyResources(this.tsbtnExport, "tsbtnExport");
            this.tsbtnExport.Name = "tsbtnExport";
            this.tsbtnExport.Click += new System.EventHandler(this.tsbtnExport_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsbtnSettings
            // 
            resources.ApplyResources(this.tsbtnSettings, "tsbtnSettings");
            this.tsbtnSettings.Name = "tsbtnSettings";
            this.tsbtnSettings.Click += new System.EventHandler(this.tsbtnSettings_Click);
            // 
            // NotesResourcesSplitter
            // 
            resources.ApplyResources(this.NotesResourcesSplitter, "NotesResourcesSplitter");
            this.NotesResourcesSplitter.Name = "NotesResourcesSplitter";
            // 
            // NotesResourcesSplitter.Panel1
            // 
            this.NotesResourcesSplitter.Panel1.Controls.Add(this.fgData);
            // 
            // NotesResourcesSplitter.Panel2
            // 
            this.NotesResourcesSplitter.Panel2.Controls.Add(this.RessourcesTextSplitter);
            // 
            // fgData
            // 
            this.fgData.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.fgData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            resources.ApplyResources(this.fgData, "fgData");
            this.fgData.Name = "fgData";
            this.fgData.Rows.Count = 0;
            this.fgData.Rows.DefaultSize = 17;
            this.fgData.Rows.Fixed = 0;
            this.fgData.BeforeRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.fgData_BeforeRowColChange);
            this.fgData.RowColChange += new System.EventHandler(this.fgData_RowColChange);
            this.fgData.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgData_BeforeEdit);
            this.fgData.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgData_AfterEdit);
            this.fgData.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fgData_ValidateEdit);
            this.fgData.DoubleClick += new System.EventHandler(this.fgData_DoubleClick);
            this.fgData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fgData_KeyDown);
            this.fgData.Layout += new System.Windows.Forms.LayoutEventHandler(this.fgData_Layout);
            this.fgData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fgData_MouseDown);
            // 
            // RessourcesTextSplitter
            // 
            resources.ApplyResources(this.RessourcesTextSplitter, "RessourcesTextSplitter");
            this.RessourcesTextSplitter.Name = "RessourcesTextSplitter";
            // 
            // RessourcesTextSplitter.Panel1
            // 
            this.RessourcesTextSplitter.Panel1.Controls.Add(this.dcgNoteResources);
            // 
            // RessourcesTextSplitter.Panel2
            // 
            this.RessourcesTextSplitter.Panel2.Controls.Add(this.txtAdditionalMaterial);
            this.RessourcesTextSplitter.Panel2.Controls.Add(this.lblAdditionalMaterial);
            // 
            // dcgNoteResources
            // 
            this.dcgNoteResources.AllowDelete = true;
            resources.ApplyResources(this.dcgNoteResources, "dcgNoteResources");
            this.dcgNoteResources.ExtendLastColumn = false;
            this.dcgNoteResources.Name = "dcgNoteResources";
            this.dcgNoteResources.AfterChanged += new System.EventHandler<Jalbeno.Core.Forms.Grid.AfterSaveEventArgs>(this.dcgNoteResources_AfterChanged);
            // 
            // txtAdditionalMaterial
            // 
            resources.ApplyResources(this.txtAdditionalMaterial, "txtAdditionalMaterial");
            this.txtAdditionalMaterial.Name = "txtAdditionalMaterial";
            // 
            // lblAdditionalMaterial
            // 
            resources.ApplyResources(this.lblAdditionalMaterial, "lblAdditionalMaterial");
            this.lblAdditionalMaterial.Name = "lblAdditionalMaterial";
            // 
            // cmsResources
            // 
            this.cmsResources.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiShowNoteResouceDetails,
            this.tsmiEditNote,
            this.tsmiDeleteNoteResource,
            this.toolStripSeparator2,
            this.tsmiAddNoteResource,
            this.tsmiAddScoreResourceObjects});
            this.cmsResources.Name = "cmsResources";
            resources.ApplyResources(this.cmsResources, "cmsResources");
            this.cmsResources.Opening += new System.ComponentModel.CancelEventHandler(this.cmsResources_Opening);
            // 
            // tsmiShowNoteResouceDetails
            // 
            this.tsmiShowNoteResouceDetails.Name = "tsmiShowNoteResouceDetails";
            resources.ApplyResources(this.tsmiShowNoteResouceDetails, "tsmiShowNoteResouceDetails");
            this.tsmiShowNoteResouceDetails.Click += new System.EventHandler(this.tsmiShowNoteResouceDetails_Click);
            // 
            // tsmiEditNote
            // 
            this.tsmiEditNote.Name = "tsmiEditNote";
            resources.ApplyResources(this.tsmiEditNote, "tsmiEditNote");
            this.tsmiEditNote.Click += new System.EventHandler(this.tsmiEditNote_Click);
            // 
            // tsmiDeleteNoteResource
            // 
            this.tsmiDeleteNoteResource.Name = "tsmiDeleteNoteResource";
            resources.ApplyResources(this.tsmiDeleteNoteResource, "tsmiDeleteNoteResource");
            this.tsmiDeleteNoteResource.Click += new System.EventHandler(this.tsmiDeleteNoteResource_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsmiAddNoteResource
            // 
            this.tsmiAddNoteResource.Name = "tsmiAddNoteResource";
            resources.ApplyResources(this.tsmiAddNoteResource, "tsmiAddNoteResource");
            this.tsmiAddNoteResource.Click += new System.EventHandler(this.tsmiAddNoteResource_Click);
            // 
            // tsmiAddScoreResourceObjects
            // 
            this.tsmiAddScoreResourceObjects.Name = "tsmiAddScoreResourceObjects";
            resources.ApplyResources(this.tsmiAddScoreResourceObjects, "tsmiAddScoreResourceObjects");
            this.tsmiAddScoreResourceObjects.Click += new System.EventHandler(this.tsmiAddScoreResourceObjects_Click);
            // 
            // WorkVersionNotesPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.NotesResourcesSplitter);
            this.Controls.Add(this.toolStrip);
            this.Name = "WorkVersionNotesPage";
            this.Load += new System.EventHandler(this.WorkVersionNotesPage_Load);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.NotesResourcesSplitter.Panel1.ResumeLayout(false);
            this.NotesResourcesSplitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NotesResourcesSplitter)).EndInit();
            this.NotesResourcesSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fgData)).EndInit();
            this.RessourcesTextSplitter.Panel1.ResumeLayout(false);
            this.RessourcesTextSplitter.Panel2.ResumeLayout(false);
            this.RessourcesTextSplitter.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RessourcesTextSplitter)).EndInit();
            this.RessourcesTextSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dcgNoteResources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsData)).EndInit();
            this.cmsResources.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
