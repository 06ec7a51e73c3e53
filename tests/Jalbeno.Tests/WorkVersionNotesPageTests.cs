/*
 * Builds a library work version whose score type has three parts: the score's own part, an
 * optional viola and a required cello. It adds three copies, one of them inactive, hosts the score
 * page in a shown form and checks it through its private controls. The grid values, the copies
 * list, the arranged button, editing a count in the grid and the Excel export are tested in that
 * order, each on the state the previous step left.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Library.Forms.Works;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// 017: the score page of a work version: the parts grid, copies, arranged marks, counts and export.
    /// </summary>
    public class WorkVersionNotesPageTests
    {
        [Fact]
        public void NotesPage_ShowsThePartsAndCopiesMarksArrangedAddsScoresAndExports()
        {
            // StartWithLibrary and Find come from NoteResourceObjectDetailsTests.
            NoteResourceObjectDetailsTests.StartWithLibrary();
            var group = new ts_DataOwnerGroup { Name = "Library", Modul = ts_Module.Library };
            group.Save();
            // Login runs after the group rows are saved, so the new security object is created
            // with the write right on this library group already in the database.
            new ts_DataUserGroup { UserId = ts_evt.Security.User.Id, OwnerGroupId = group.OwnerGroupId, PermissionArea = ts_DataPermission.ts_PermissionArea.Resource, HasWriteRight = true }.Save();
            TestDatabase.Login();
            // A random six-character suffix keeps the name unique across runs on the same
            // database, which matters because the column is found by its header text.
            var strings = new ts_DataScoreType { Name = "Strings " + System.Guid.NewGuid().ToString("N").Substring(0, 6) };
            strings.Save();
            var score = Library.Score("V1", count: 3);
            var cello = new ts_DataNoteResourceType { Name = "Cello" };
            cello.Save();
            var viola = new ts_DataNoteResourceType { Name = "Viola" };
            viola.Save();
            // Sort values 1 to 3 fix the part order: the score's own part, then viola, then cello.
            new ts_DataScoreTypeResourceType { ScoreTypeId = strings.ScoreTypeId, NoteResourceTypeId = score.NoteResourceTypeId.Value, Sort = 1 }.Save();
            new ts_DataScoreTypeResourceType { ScoreTypeId = strings.ScoreTypeId, NoteResourceTypeId = viola.NoteResourceTypeId, IsOptional = true, Sort = 2 }.Save();
            new ts_DataScoreTypeResourceType { ScoreTypeId = strings.ScoreTypeId, NoteResourceTypeId = cello.NoteResourceTypeId, Sort = 3 }.Save();
            Library.Copy(score, "1");
            Library.Copy(score, "2");
            // Marking copy 3 inactive makes the count read 2 active of 3 planned.
            var inactive = Library.Copy(score, "3");
            inactive.IsInactive = true;
            inactive.Save();
            var workVersion = score.WorkVersion;

            using (var form = new Form())
            {
                var page = Dependency.Resolve<WorkVersionNotesPage>();
                page.Dock = DockStyle.Fill;
                form.Controls.Add(page);
                page.PageModel = workVersion;
                form.Show();
                Application.DoEvents();

                var grid = NoteResourceObjectDetailsTests.Find<NotesGrid>(page, "fgData");
                // Row 0 holds the score type names; the column headed by this type's name carries
                // the counts and the next column the part names.
                var col = Enumerable.Range(0, grid.Cols.Count).First(c => Equals(grid.GetData(0, c), strings.Name));
                // Planned 3, two active copies; the optional viola has no row, the required cello an empty one.
                Assert.Equal("2/3", grid.GetData(1, col));
                Assert.Equal("Violin I (V1)", grid.GetData(1, col + 1));
                Assert.Null(grid.GetData(2, col));
                Assert.Equal("Cello", grid.GetData(2, col + 1));

                grid.MoveTo(1, col);
                var copies = NoteResourceObjectDetailsTests.Find<ctrlDataClassGrid>(page, "dcgNoteResources");
                // Once row 1 is selected, the copies list shows all three copies, the inactive one
                // included.
                Assert.Equal(3, copies.Grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));

                var toolStrip = NoteResourceObjectDetailsTests.Find<ToolStrip>(page, "toolStrip");
                toolStrip.Items["tsbtn"].PerformClick();
                // The tsbtn button marks every copy of the work version as arranged.
                Assert.All(new ts_DataNoteResourceObject_C(null, workVersion), c => Assert.True(c.IsArranged));

                grid.MoveTo(2, col);
                // Typing 4 into the empty cello count creates a score with count 4.
                Assert.True(grid.StartEditing("4"));
                Assert.True(grid.FinishEditing());
                var celloScore = ts_DataClass.LoadData<ts_DataNoteResource>("workversionid = @p0 and noteresourcetypeid = @p1", workVersion.WorkVersionId, cello.NoteResourceTypeId).Single();
                Assert.Equal(4, celloScore.Count);
                // A new score goes to the user's default library group.
                Assert.True(ts_evt.Security.User.GetUserGroup(celloScore.Owner, ts_DataPermission.ts_PermissionArea.Resource).HasWriteRight);
                Assert.Equal(ts_Module.Library, celloScore.Owner.Modul);
                Assert.Equal(4, grid.GetData(2, col));

                var folder = TestDatabase.NewFolder();
                // The export writes below the output folder setting, in its Library subfolder as
                // the read below shows.
                ts_DataSetting_C.SetGlobalSetting("Documents", "OutputFolder", folder);
                // The export fills a copy of the template's workbook; without its file it ends in the error dialog.
                var template = new ts_DataTemplate { Name = "Scores", Report = tsReportType.WorkVersionNotes, FileName = Path.Combine(folder, "scores.xlsx") };
                template.Save();
                // The template file does not exist yet, so the click throws FileNotFoundException.
                Assert.Throws<FileNotFoundException>(() => toolStrip.Items["tsbtnExport"].PerformClick());
                using (var workbook = new ClosedXML.Excel.XLWorkbook())
                {
                    // The export keeps the template's A1 text, puts the template name in A2 and
                    // fills one row per part from row 3, with the name in column 1 and the planned
                    // count in column 2.
                    workbook.AddWorksheet("Parts").Cell(1, 1).Value = "Score list";
                    workbook.SaveAs(template.FileName);
                }
                toolStrip.Items["tsbtnExport"].PerformClick();
                using (var export = new ClosedXML.Excel.XLWorkbook(Path.Combine(folder, "Library", "export.xlsx")))
                {
                    var sheet = export.Worksheet("Parts");
                    Assert.Equal("Score list", sheet.Cell(1, 1).GetString());
                    Assert.Equal("Scores", sheet.Cell(2, 1).GetString());
                    var planned = sheet.RowsUsed().Skip(2).ToDictionary(r => r.Cell(1).GetString(), r => r.Cell(2).GetValue<int>());
                    Assert.Equal(3, planned["Violin I"]);
                    Assert.Equal(4, planned["Cello"]);
                }
            }
        }
    }
}
