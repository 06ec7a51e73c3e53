/*
 * RegisterTypes puts the service and the pages into the container while the module loads;
 * OnInitialized adds nothing afterwards.
 */
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Library.Forms.Notes;

namespace Jalbeno.Library.Forms
{
    /// <summary>
    /// Registers the library service and the pages of the score copy details; it adds no menu.
    /// </summary>
    public class LibraryFormsModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // One LibraryService instance serves every resolve of ILibraryService.
            containerRegistry.RegisterSingleton<ILibraryService, LibraryService>();
            // All three pages share one interface, so each is registered under its class name to
            // keep them apart.
            containerRegistry.Register<INoteResourceObjectPage, NoteResourceObjectGeneralPage>(nameof(NoteResourceObjectGeneralPage));
            containerRegistry.Register<INoteResourceObjectPage, NoteResourceObjectBorrowHistoryPage>(nameof(NoteResourceObjectBorrowHistoryPage));
            containerRegistry.Register<INoteResourceObjectPage, NoteResourceObjectAttachmentsPage>(nameof(NoteResourceObjectAttachmentsPage));
        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
