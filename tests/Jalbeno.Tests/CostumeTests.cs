/*
 * Exercises costume parts against the database and the attachment store. Copying a part goes
 * through CostumeService, which shows a modal settings dialog; ConfirmNext answers that dialog
 * from the idle loop before the copy is started. The copy keeps its data, costume links and one
 * picture, and drops the unticked dynamic fields. The second case opens the dialog listing the
 * costumes a piece is worn in, adds a row through its grid and reads the rows back.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Services.Attachments;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Library.Forms.Costume;
using Jalbeno.Library.Forms.Costume.Services;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// 017: costume parts: copying one with its settings, and the costumes a piece is worn in.
    /// </summary>
    public class CostumeTests
    {
        /// <summary>
        /// Saves the costume container at once, so its ResourceContainerId can be used for part
        /// links.
        /// </summary>
        private static ts_DataResourceContainer Costume(string name)
        {
            var costume = new ts_DataResourceContainer { Name = name };
            costume.Save();
            return costume;
        }

        /// <summary>
        /// Confirms the next dialog of type T that opens.
        /// </summary>
        private static void ConfirmNext<T>(Action<T> edit = null) where T : Form
        {
            // The handler is declared as null first, so the lambda can refer to itself and
            // unsubscribe once the dialog has been found. Until then it keeps running on every
            // idle pass.
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                Application.Idle -= idle;
                edit?.Invoke(dialog);
                // Setting DialogResult on a modal form closes it, so the pending ShowDialog call
                // returns OK.
                dialog.DialogResult = DialogResult.OK;
            };
            Application.Idle += idle;
        }

        [Fact]
        public void CopyCostumepart_CopiesThePartWithTheChosenSettings()
        {
            NoteResourceObjectDetailsTests.StartWithLibrary();
            var store = Dependency.Resolve<IResourceAttachmentToolsService>();
            var coat = new ts_DataResource { Name = "Coat", Note = "red", RentalFee = 12.5m };
            coat.Save();
            var carmen = Costume("Carmen I");
            coat.PartFromCostumes.Add(new ts_DataResourceContainerPart { ResourceContainerId = carmen.ResourceContainerId });
            var size = new ts_DataResourceFieldType { Name = "Size" };
            size.Save();
            new ts_DataResourceFieldData { ResourceId = coat.ResourceId, ResourceFieldTypeId = size.ResourceFieldTypeId, DataValue = "52" }.Save();
            // The first picture by its place in the list is copied.
            foreach (var (file, sort) in new[] { ("notes.pdf", 0), ("back.png", 2), ("front.png", 1) })
            {
                // Each attachment's content is the single byte of its sort value. Reading that
                // byte back from the copy tells which file was copied: byte 1 belongs to
                // front.png, which is sorted first among the pictures.
                var attachment = (DataClassAttachment)store.AddAttachment(coat, new MemoryStream(new[] { (byte)sort }), file, null).ReturnValue;
                attachment.Sort = sort;
                store.UpdateAttachment(attachment);
            }

            // This must be registered before the copy, because the modal dialog runs its own
            // message loop, in which the idle handler fires. Unticking the dynamic fields is why
            // the copy has no FieldData.
            ConfirmNext<CostumePartCopySettingsDialog>(d => d.chkDynamicFields.Checked = false);
            // The coat is reloaded from the database, so the copy starts from the stored part with
            // its saved links and fields.
            var copy = new CostumeService(null, null).CopyCostumepart(ts_DataClass.LoadData<ts_DataResource>("resourceid = @p0", coat.ResourceId).Single());

            var saved = ts_DataClass.LoadData<ts_DataResource>("resourceid = @p0", copy.ResourceId).Single();
            Assert.Equal("Coat (copy)", saved.Name);
            Assert.Equal(12.5m, saved.RentalFee);
            Assert.Equal(new[] { carmen.ResourceContainerId }, saved.PartFromCostumes.Select(p => p.ResourceContainerId));
            Assert.Empty(saved.FieldData);
            var picture = store.GetAttachments(copy).ReturnValue.Single();
            Assert.Equal("front.png", picture.OriginalFileName);
            Assert.Equal(1, store.GetAttachmentData(picture).ReturnValue.ReadByte());
        }

        [Fact]
        public void ResourceObjectInCostumesDialog_ListsAndAddsTheCostumesThePieceIsWornIn()
        {
            NoteResourceObjectDetailsTests.StartWithLibrary();
            var group = new ts_DataOwnerGroup { Name = "Costumes" };
            group.Save();
            // A resource permission with write right in a new group. Logging in afterwards lets
            // the session include the new membership, which the grid's AllowAddNew check reflects.
            new ts_DataUserGroup { UserId = ts_evt.Security.User.Id, OwnerGroupId = group.OwnerGroupId, PermissionArea = ts_DataPermission.ts_PermissionArea.Resource, HasWriteRight = true }.Save();
            TestDatabase.Login();
            var hat = new ts_DataResource { Name = "Hat" };
            hat.Save();
            var escamillo = Costume("Escamillo");
            hat.PartFromCostumes.Add(new ts_DataResourceContainerPart { ResourceContainerId = escamillo.ResourceContainerId });
            var piece = new ts_DataResourceObject { Resource = hat, Name = "Hat 1" };
            piece.Save();
            new ts_DataResourceObjectPersons { ResourceObjectId = piece.ResourceObjectId, CostumeDesign = escamillo, Person = Library.Person("Brandt"), Note = "act 2" }.Save();

            using (var dialog = new ResourceObjectInCostumesDialog(piece, null))
            {
                dialog.Show();
                // DoEvents lets the shown dialog finish loading its grid before it is searched.
                Application.DoEvents();
                var grid = NoteResourceObjectDetailsTests.Find<Jalbeno.Core.Forms.Grid.ctrlDataClassGrid>(dialog, "ctrlDataClassGrid1");
                Assert.True(grid.AllowAddNew);
                Assert.Equal("Brandt", grid.Grid.Rows[0].Cells["Person"].FormattedValue);

                var added = (ts_DataResourceObjectPersons)((BindingSource)grid.Grid.DataSource).AddNew();
                // The new row comes with the costume id of Escamillo, the one costume the hat is
                // part of.
                Assert.Equal(escamillo.ResourceContainerId, added.CostumeDesignId);
                added.Note = "act 4";
                Assert.True(grid.TrySaveUnsavedData());
            }

            // A fresh collection for the piece reads both rows back from the database.
            Assert.Equal(new[] { "act 2", "act 4" }, new ts_DataResourceObjectPersons_C(piece).Select(p => p.Note));
        }
    }
}
