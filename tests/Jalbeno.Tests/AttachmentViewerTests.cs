/*
 * Checks that starting the modules initializes the attachments module and its forms module, and
 * resolves one picture viewer controller per attachment kind. It then drives the order and person
 * controllers through an AttachmentPictureViewer. Each test first stores attachments through the
 * kind's tools service and only then loads them through the controller, so the viewer's grid and
 * Data list show what the service saved. The person test also creates owner groups and user groups
 * and logs in again, so the rights exist before the controller filters attachments and checks
 * rights.
 */
using System.IO;
using System.Linq;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.FilePreview;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Modularity;
using Jalbeno.Core.Services.Attachments.Forms;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Events;
using Jalbeno.Framework.Composite.Modularity;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// 001: the attachment forms module and the attachment picture viewer controllers.
    /// </summary>
    public class AttachmentViewerTests
    {
        /// <summary>
        /// Every test calls this first. Start builds the container and clears the caches, and
        /// module initialization then runs with an empty product array.
        /// </summary>
        private static void StartWithModules()
        {
            BehindLicence.Start();
            ts_evt.InitializeModules(new JalbenoProduct[0]);
        }

        /// <summary>
        /// Stores a one-byte stream under the file name for the parent id, optionally in an owner
        /// group. It returns the result's ReturnValue so callers can cast it to the kind-specific
        /// attachment interface.
        /// </summary>
        private static IDataClassAttachment Put(IAttachmentToolsService service, int parentId, string fileName, ts_DataOwnerGroup owner = null) =>
            service.AddAttachment(parentId, new MemoryStream(new byte[] { 1 }), fileName, owner).ReturnValue;

        [Fact]
        public void FormsModule_LoadsAfterTheAttachmentsModuleAndRegistersTheEightControllers()
        {
            StartWithModules();

            var manager = Dependency.Resolve<IModuleManager>();
            // The attachments module is found by its literal name and the forms module by nameof;
            // both must have reached Initialized.
            Assert.Equal(ModuleState.Initialized, manager.KnownModules.Single(m => m.ModuleName == "CoreServicesAttachmentsModule").State);
            Assert.Equal(ModuleState.Initialized, manager.KnownModules.Single(m => m.ModuleName == nameof(CoreServicesAttachmentsFormsModule)).State);
            // IsType demands the exact class, so resolving a subclass would fail here.
            Assert.IsType<PersonAttachmentPictureViewerController>(Dependency.Resolve<IPersonAttachmentPictureViewerController>());
            Assert.IsType<ProductionAttachmentPictureViewerController>(Dependency.Resolve<IProductionAttachmentPictureViewerController>());
            Assert.IsType<StageAttachmentPictureViewerController>(Dependency.Resolve<IStageAttachmentPictureViewerController>());
            Assert.IsType<ScoreAttachmentPictureViewerController>(Dependency.Resolve<IScoreAttachmentPictureViewerController>());
            Assert.IsType<InstrumentAttachmentPictureViewerController>(Dependency.Resolve<IInstrumentAttachmentPictureViewerController>());
            Assert.IsType<TravelStepAttachmentPictureViewerController>(Dependency.Resolve<ITravelStepAttachmentPictureViewerController>());
            Assert.IsType<OrderAttachmentPictureViewerController>(Dependency.Resolve<IOrderAttachmentPictureViewerController>());
            Assert.IsType<ContractDocumentAttachmentPictureViewerController>(Dependency.Resolve<IContractDocumentAttachmentPictureViewerController>());
        }

        [Fact]
        public void OrderController_ShowsSortColumnAndAddsSavesDeletesStoredAttachments()
        {
            StartWithModules();
            var order = new ts_DataOrder { OrderNumber = "A-7" };
            order.Save();
            var service = Dependency.Resolve<IOrderAttachmentToolsService>();
            // Sort is set after adding and stored through UpdateAttachment, so the grid shows the
            // stored value 3.
            var offer = (IOrderDataClassAttachment)Put(service, order.OrderId, "offer.pdf");
            offer.Sort = 3;
            service.UpdateAttachment(offer);
            var controller = Dependency.Resolve<IOrderAttachmentPictureViewerController>();
            // The viewer takes the controller, and later controller calls show up in viewer.Grid
            // and viewer.Data.
            var viewer = new AttachmentPictureViewer(new TestMessageService(), controller, new IFilePreviewHandler[0]);

            controller.LoadAttachments(order);
            // Row 0 has exactly two cells, the file name and then the sort value.
            Assert.Equal(new object[] { "offer.pdf", 3 }, viewer.Grid.Rows[0].Cells.Cast<System.Windows.Forms.DataGridViewCell>().Select(c => c.Value));

            // AddAttachment takes a path, so a real file is written in a new test folder; its
            // bytes 4 and 5 are read back from the service below.
            var file = Path.Combine(TestDatabase.NewFolder(), "invoice.pdf");
            File.WriteAllBytes(file, new byte[] { 4, 5 });
            var added = controller.AddAttachment(file);
            // The new attachment is appended after the one that was loaded.
            Assert.Equal(new[] { "offer.pdf", "invoice.pdf" }, viewer.Data.Select(a => a.OriginalFileName));
            Assert.Equal(new byte[] { 4, 5 }, ((MemoryStream)service.GetAttachmentData(added).ReturnValue).ToArray());

            // Editing cell 1 of row 1, the sort of invoice.pdf, is stored without an explicit save
            // call, so the service then returns sorts 3 and 9.
            viewer.Grid.Rows[1].Cells[1].Value = 9;
            Assert.Equal(new[] { 3, 9 }, service.GetAttachments(order.OrderId).ReturnValue.Cast<IOrderDataClassAttachment>().Select(a => a.Sort));

            // A successful delete returns true and removes the attachment from both the store and
            // viewer.Data.
            Assert.True(controller.DeleteAttachment(viewer.Data[1]));
            Assert.Equal("offer.pdf", service.GetAttachments(order.OrderId).ReturnValue.Single().OriginalFileName);
            Assert.Single(viewer.Data);
            // Each kind of object keeps its own attachments.
            Assert.Empty(Dependency.Resolve<IStageAttachmentToolsService>().GetAttachments(order.OrderId).ReturnValue);
        }

        [Fact]
        public void PersonController_FollowsTheUsersRightsOnOwnerGroups()
        {
            StartWithModules();
            var writable = new ts_DataOwnerGroup { Name = "Ensemble" };
            writable.Save();
            var readOnly = new ts_DataOwnerGroup { Name = "Direction" };
            readOnly.Save();
            var user = ts_evt.Security.User;
            // Only the writable group gets HasWriteRight for the Person area; the read-only group
            // keeps the default.
            new ts_DataUserGroup { UserId = user.Id, OwnerGroupId = writable.OwnerGroupId, PermissionArea = ts_DataPermission.ts_PermissionArea.Person, HasWriteRight = true }.Save();
            new ts_DataUserGroup { UserId = user.Id, OwnerGroupId = readOnly.OwnerGroupId, PermissionArea = ts_DataPermission.ts_PermissionArea.Person }.Save();
            // Logging in again loads the new user groups before any rights are checked.
            TestDatabase.Login();
            // The person lies in the read-only group, so the user may not write to the person's
            // group.
            var person = new ts_DataPerson { LastName = "Meier", BesitzerGruppe = readOnly };
            person.Save();

            var service = Dependency.Resolve<IPersonAttachmentToolsService>();
            // hidden.pdf keeps the default PublicPermission, read.pdf gets Read, and foreign.pdf
            // lies in the read-only group with Write.
            Put(service, person.PersonId, "hidden.pdf", writable);
            var read = (IPersonDataClassAttachment)Put(service, person.PersonId, "read.pdf", writable);
            read.PublicPermission = PublicPermission.Read;
            service.UpdateAttachment(read);
            var foreign = (IPersonDataClassAttachment)Put(service, person.PersonId, "foreign.pdf", readOnly);
            foreign.PublicPermission = PublicPermission.Write;
            service.UpdateAttachment(foreign);
            var published = new System.Collections.Generic.List<Jalbeno.Core.Events.PersonAttachmentChangedData>();
            // Every published change event is collected so the test can count them.
            Dependency.Resolve<IEventAggregator>().GetEvent<Jalbeno.Core.Events.PersonAttachmentChangedEvent>().Subscribe(published.Add);
            var controller = Dependency.Resolve<IPersonAttachmentPictureViewerController>();
            var viewer = new AttachmentPictureViewer(new TestMessageService(), controller, new IFilePreviewHandler[0]);

            controller.LoadAttachments(person);

            // Hidden attachments show only to users who may write to the person's group.
            Assert.Equal(new[] { "read.pdf", "foreign.pdf" }, viewer.Data.Select(a => a.OriginalFileName));
            // Changes need write right on the attachment's own owner group.
            Assert.False(controller.SaveAttachment(foreign));
            Assert.False(controller.DeleteAttachment(foreign));
            // The first shown attachment is read.pdf, which lies in the writable group, so it may
            // be changed.
            var own = (IPersonDataClassAttachment)viewer.Data.First();
            own.Sort = 5;
            Assert.True(controller.SaveAttachment(own));
            // The sort is read back from the service to prove it was stored.
            Assert.Equal(5, ((IPersonDataClassAttachment)service.GetAttachments(person.PersonId).ReturnValue.Single(a => a.Id == own.Id)).Sort);
            // Single requires exactly one event, so the refused save and delete published nothing.
            Assert.Equal(Jalbeno.Core.Events.AttachmentChangeType.Updated, published.Single().ChangeType);
            Assert.Same(person, published.Single().Person);
            // A new attachment of a person the user may not write to goes to the user's default person group.
            var file = Path.Combine(TestDatabase.NewFolder(), "new.pdf");
            File.WriteAllBytes(file, new byte[] { 1 });
            var owner = ((IPersonDataClassAttachment)controller.AddAttachment(file)).Owner;
            // Login must return non-null, and the reloaded user must have write right for the
            // Person area on the group that received the new attachment.
            Assert.True(TestDatabase.Login() != null && ts_evt.Security.User.GetUserGroup(owner, ts_DataPermission.ts_PermissionArea.Person).HasWriteRight);
        }
    }
}
