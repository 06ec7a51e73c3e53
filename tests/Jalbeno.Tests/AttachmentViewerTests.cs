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
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// 001: the attachment forms module and the attachment picture viewer controllers.
    /// </summary>
    public class AttachmentViewerTests
    {
        [Fact]
        public void FormsModule_IsFoundButNotLoadedWithoutTheAttachmentsModule()
        {
            BehindLicence.Start();
            ts_evt.InitializeModules(new JalbenoProduct[0]);

            var manager = Dependency.Resolve<IModuleManager>();
            var module = manager.KnownModules.Single(m => m.ModuleName == nameof(CoreServicesAttachmentsFormsModule));
            Assert.Equal(ModuleState.Failed, module.State);
            Assert.Contains("CoreServicesAttachmentsModule", manager.FailedModules[nameof(CoreServicesAttachmentsFormsModule)].Message);
            Assert.False(Dependency.Registrar.IsTypeRegistered(typeof(IScoreAttachmentPictureViewerController)));
        }

        [Fact]
        public void FormsModule_RegistersTheEightControllers()
        {
            BehindLicence.Start();
            var store = new AttachmentStore();
            foreach (var service in typeof(AttachmentStore).GetInterfaces().Where(i => i != typeof(IAttachmentToolsService)))
                Dependency.Registrar.Register(service, store);
            var container = Dependency.Resolve<IContainerExtension>();

            new CoreServicesAttachmentsFormsModule().RegisterTypes(container);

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
        public void OrderController_ShowsSortColumnAndAddsSavesDeletes()
        {
            var store = new AttachmentStore();
            store.Put(7, "offer.pdf", new byte[] { 1 }).Sort = 3;
            var controller = new OrderAttachmentPictureViewerController(store, new TestMessageService());
            var viewer = new AttachmentPictureViewer(new TestMessageService(), controller, new IFilePreviewHandler[0]);

            controller.LoadAttachments(new ts_DataOrder { OrderId = 7 });
            Assert.Equal(new object[] { "offer.pdf", 3 }, viewer.Grid.Rows[0].Cells.Cast<System.Windows.Forms.DataGridViewCell>().Select(c => c.Value));

            var file = Path.Combine(TestDatabase.NewFolder(), "invoice.pdf");
            File.WriteAllBytes(file, new byte[] { 4, 5 });
            var added = controller.AddAttachment(file);
            Assert.Equal(new[] { "offer.pdf", "invoice.pdf" }, viewer.Data.Select(a => a.OriginalFileName));

            viewer.Grid.Rows[1].Cells[1].Value = 9;
            Assert.Equal(9, ((StoredAttachment)added).Sort);
            Assert.Same(added, store.Updated.Single());

            Assert.True(controller.DeleteAttachment(added));
            Assert.Single(store.Attachments[7]);
            Assert.Single(viewer.Data);
        }

        [Fact]
        public void PersonController_FollowsTheUsersRightsOnOwnerGroups()
        {
            BehindLicence.Start();
            var writable = new ts_DataOwnerGroup { Name = "Ensemble" };
            writable.Save();
            var readOnly = new ts_DataOwnerGroup { Name = "Direction" };
            readOnly.Save();
            var user = ts_evt.Security.User;
            new ts_DataUserGroup { UserId = user.Id, OwnerGroupId = writable.OwnerGroupId, PermissionArea = ts_DataPermission.ts_PermissionArea.Person, HasWriteRight = true }.Save();
            new ts_DataUserGroup { UserId = user.Id, OwnerGroupId = readOnly.OwnerGroupId, PermissionArea = ts_DataPermission.ts_PermissionArea.Person }.Save();
            TestDatabase.Login();
            var person = new ts_DataPerson { LastName = "Meier", BesitzerGruppe = readOnly };
            person.Save();

            var store = new AttachmentStore();
            store.Put(person.PersonId, "hidden.pdf", new byte[0], writable).PublicPermission = PublicPermission.Hide;
            store.Put(person.PersonId, "read.pdf", new byte[0], writable).PublicPermission = PublicPermission.Read;
            var foreign = store.Put(person.PersonId, "foreign.pdf", new byte[0], readOnly);
            foreign.PublicPermission = PublicPermission.Write;
            var changes = new EventAggregator();
            var published = new System.Collections.Generic.List<Jalbeno.Core.Events.PersonAttachmentChangedData>();
            changes.GetEvent<Jalbeno.Core.Events.PersonAttachmentChangedEvent>().Subscribe(published.Add);
            var controller = new PersonAttachmentPictureViewerController(store, changes, new TestMessageService());
            var viewer = new AttachmentPictureViewer(new TestMessageService(), controller, new IFilePreviewHandler[0]);

            controller.LoadAttachments(person);

            // Read attachments show only to users who may write to the person's group.
            Assert.Equal(new[] { "hidden.pdf", "foreign.pdf" }, viewer.Data.Select(a => a.OriginalFileName));
            // Changes need write right on the attachment's own owner group.
            Assert.False(controller.SaveAttachment(foreign));
            Assert.False(controller.DeleteAttachment(foreign));
            var own = viewer.Data.First();
            Assert.True(controller.SaveAttachment(own));
            Assert.Same(own, store.Updated.Single());
            Assert.Equal(Jalbeno.Core.Events.AttachmentChangeType.Updated, published.Single().ChangeType);
            Assert.Same(person, published.Single().Person);
            // A new attachment of a person the user may not write to goes to the user's default person group.
            var file = Path.Combine(TestDatabase.NewFolder(), "new.pdf");
            File.WriteAllBytes(file, new byte[] { 1 });
            var owner = ((StoredAttachment)controller.AddAttachment(file)).Owner;
            Assert.True(TestDatabase.Login() != null && ts_evt.Security.User.GetUserGroup(owner, ts_DataPermission.ts_PermissionArea.Person).HasWriteRight);
        }
    }
}
