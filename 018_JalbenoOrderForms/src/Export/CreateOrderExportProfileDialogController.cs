/*
 * Supplies the create-profile dialog for order exports by handing the order export manager to the
 * managed base controller. The dialog shows a resource caption with empty caption and description
 * texts and requires an owner group. The offered groups are the current user's groups with write
 * rights in the plan layout permission area, minus the public group.
 */
using System.Collections.Generic;
using System.Linq;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Order.Export;
using Jalbeno.Order.Forms.Properties;

namespace Jalbeno.Order.Forms.Export
{
	internal class CreateOrderExportProfileDialogController : ManagedCreateExportProfileDialogControllerBase<IOrderExportManager, IOrderExportProvider>
	{
		public CreateOrderExportProfileDialogController([NotNull] IOrderExportManager exportManager)
			: base(exportManager)
		{ }

		public override string DialogCaption
		{
			get { return Resources.CreateOrderExportProfileDialogController_DialogCaption; }
		}

		public override string CaptionText
		{
			get { return string.Empty; }
		}

		public override string DescriptionText
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// True, so the dialog cannot finish without an owner group; the choices come from
		/// GetAvailableOwnerGroups below.
		/// </summary>
		public override bool IsOwnerGroupRequired
		{
			get { return true; }
		}

		[NotNull]
		public override IList<ts_DataOwnerGroup> GetAvailableOwnerGroups()
		{
			return ts_evt.Security.User.UserGroups
				.Where(ug => ug.PermissionArea == ts_DataPermission.ts_PermissionArea.PlanLayoutArt && ug.HasWriteRight && ug.OwnerGroup != (ts_DataClass)ts_DataOwnerGroup_C.PublicGroup)
				.Select(ug => ug.OwnerGroup)
				.ToList();
		}
	}
}
