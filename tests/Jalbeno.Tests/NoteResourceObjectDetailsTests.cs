/*
 * Drives the details dialog of a score copy through its Windows Forms controls. The test seeds a
 * copy with one returned loan, one open loan and one attachment, then reads each tab page. It
 * edits the copy and saves it through the save button, checks the stored row, then edits again and
 * cancels. StartWithLibrary brings up the modules and registers a message service that records
 * messages. Find and FindViewer locate controls by name or by type, and Type pushes each edit
 * through the control's data bindings before a button is pressed.
 */
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Modularity;
using Jalbeno.Core.Services.Attachments.Forms;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Library.Forms;
using Jalbeno.Library.Forms.Notes;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// 017: the details dialog of a score copy with its general, borrow history and attachments pages.
    /// </summary>
    public class NoteResourceObjectDetailsTests
    {
        /// <summary>
        /// Initializes modules with no products and asserts that the library forms module reached
        /// Initialized. The recording message service is registered before any dialog is resolved,
        /// so the later Resolve&lt;IMessageService&gt; returns this same instance and its messages
        /// can be read.
        /// </summary>
        internal static IScoreAttachmentToolsService StartWithLibrary()
        {
            BehindLicence.Start();
            Core.DesignUtilities.InDesignMode = false;
            ts_evt.InitializeModules(new JalbenoProduct[0]);
            Assert.Equal(ModuleState.Initialized, Dependency.Resolve<IModuleManager>().KnownModules.Single(m => m.ModuleName == nameof(LibraryFormsModule)).State);
            Dependency.Registrar.Register<IMessageService>(new TestMessageService());
            return Dependency.Resolve<IScoreAttachmentToolsService>();
        }

        /// <summary>
        /// Searches the whole control tree by name. Single throws if the name is missing or appears
        /// more than once, which fails the test at that point.
        /// </summary>
        internal static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        [Fact]
        public void DetailsDialog_ShowsThePagesAndSavesOrRejectsTheCopy()
        {
            var store = StartWithLibrary();
            var copy = Library.Copy(Library.Score("G-1"), "Pult 1");
            // One returned and one open loan. The general page is expected to show the person of
            // the open loan, and the history grid both loans.
            Library.Borrow(copy, Library.Person("Keller"), returned: true);
            Library.Borrow(copy, Library.Person("Wolf"));
            store.AddAttachment(copy.ResourceObjectId, new System.IO.MemoryStream(new byte[] { 1 }), "bowings.pdf", null);

            using (var dialog = Dependency.Resolve<NoteResourceObjectDetailsDialog>())
            {
                dialog.NoteResourceObject = copy;
                dialog.Show();
                // Lets the form handle pending messages so that the pages are filled before the
                // controls are read.
                Application.DoEvents();

                var tabs = Find<TabControl>(dialog, "tcContent");
                Assert.Equal(new[] { "General", "Borrow history", "Attachments" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
                Assert.Equal("Wolf", Find<TextBox>(dialog, "txtBorrowPerson").Text);
                Assert.Equal("Carmen (Bizet)|Violin I", Find<TextBox>(dialog, "txtWork").Text + "|" + Find<TextBox>(dialog, "txtNoteCategory").Text);
                // With an open loan on the copy, the borrow button is expected to be disabled.
                Assert.False(Find<Button>(dialog, "btnBorrow").Enabled);
                tabs.SelectedIndex = 1;
                // The history grid sits one level below a control on the second page, hence the
                // SelectMany over child controls. It holds two rows, one per loan.
                Assert.Equal(2, tabs.TabPages[1].Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<ctrlDataClassGrid>()).Single().Grid.Rows.Count);
                tabs.SelectedIndex = 2;
                // Switching to the attachments page and handling events lets the viewer load the
                // attachment before its data is read.
                Application.DoEvents();
                Assert.Equal("bowings.pdf", FindViewer(tabs.TabPages[2]).Data.Single().OriginalFileName);

                // Type writes each value into the bound copy, which the save button then stores.
                // The box named chkIsSetUp is checked here and read back below as IsArranged.
                Type(Find<CheckBox>(dialog, "chkIsSetUp"), c => c.Checked = true);
                Type(Find<TextBox>(dialog, "txtName"), t => t.Text = "Pult 2");
                Find<Button>(dialog, "bntSave").PerformClick();
                Application.DoEvents();
                // An empty list means the dialog showed no message while saving.
                Assert.Empty(((TestMessageService)Dependency.Resolve<IMessageService>()).Messages);
            }

            // Reloads from the database by id, so the checks see stored values and not the object
            // in memory.
            var saved = ts_DataClass.LoadData<ts_DataNoteResourceObject>("resourceobjectid = @p0", copy.ResourceObjectId).Single();
            Assert.True(saved.IsArranged);
            Assert.Equal("Pult 2", saved.Name);

            using (var dialog = Dependency.Resolve<NoteResourceObjectDetailsDialog>())
            {
                dialog.NoteResourceObject = saved;
                dialog.Show();
                Application.DoEvents();
                Type(Find<TextBox>(dialog, "txtName"), t => t.Text = "Pult 3");
                // Type has already written Pult 3 into the bound object, yet cancel must leave
                // both that object and the stored row at Pult 2.
                Find<Button>(dialog, "btnCancel").PerformClick();
            }

            Assert.Equal("Pult 2", saved.Name);
            Assert.Equal("Pult 2", ts_DataClass.LoadData<ts_DataNoteResourceObject>("resourceobjectid = @p0", copy.ResourceObjectId).Single().Name);
        }

        /// <summary>
        /// Edits the control and leaves it, which writes its value into the bound object.
        /// </summary>
        private static void Type<T>(T control, System.Action<T> edit) where T : Control
        {
            edit(control);
            // Without WriteValue a binding would push the value only when the control is validated
            // on losing focus, and that does not happen in a dialog driven from code.
            foreach (Binding binding in control.DataBindings)
                binding.WriteValue();
        }

        private static AttachmentPictureViewer FindViewer(Control parent)
        {
            // Looks one level below each direct child of the page, where the attachments viewer is
            // placed.
            return parent.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<AttachmentPictureViewer>()).Single();
        }
    }
}
