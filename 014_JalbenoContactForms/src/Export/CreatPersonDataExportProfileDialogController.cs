/*
 * Configures the create-profile dialog for person data export profiles on top of the generic
 * managed base class. It supplies a resource caption, empty caption and description texts, and a
 * mandatory owner group. The owner groups offered are taken from the current user's group
 * memberships.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Contact.Forms.Properties;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Export;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Kontakt.Export;

namespace Jalbeno.Contact.Forms.Export
{
    internal class CreatPersonDataExportProfileDialogController : ManagedCreateExportProfileDialogControllerBase<IPersonDataExportManager, IPersonDataExportProvider>
    {
        public override string DialogCaption => Resources.CreatPersonDataExportProfileDialogController_DialogCaption;

        public override string CaptionText => string.Empty;

        public override string DescriptionText => string.Empty;

        public override bool IsOwnerGroupRequired => true;

        public CreatPersonDataExportProfileDialogController(IPersonDataExportManager exportManager)
            : base(exportManager)
        {
        }

        /// <summary>
        /// Keeps a group only if its permission is for the export profile area, its options flag
        /// includes the Personendaten export permission and it grants write access. The resulting
        /// list may be empty.
        /// </summary>
        public override IList<ts_DataOwnerGroup> GetAvailableOwnerGroups()
        {
            return ts_evt.Security.User.UserGroups
                .Where(ug => ug.PermissionArea == ts_DataPermission.ts_PermissionArea.ExportProfile &&
                             ((ExportPermissions)ug.OptionsFlag).HasFlag(ExportPermissions.Personendaten) &&
                             ug.HasWriteRight)
                .Select(ug => ug.OwnerGroup)
                .ToList();
        }

    }
}
