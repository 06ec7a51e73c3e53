/*
 * Turns cast choices into list selection dialogs and their answers into OperationResults: a closed
 * dialog (null) counts as canceled, an empty selection as failed or canceled depending on the
 * method, and anything else as succeeded. Warnings go through the message service; CastService is
 * only held for callers.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Forms.Cast
{
    public class CastViewService : ICastViewService
    {
        private readonly IMessageService m_messageService;

        public CastViewService(IMessageService messageService, ICastService castService)
        {
            m_messageService = messageService;
            CastService = castService;
        }

        public ICastService CastService { get; }

        public OperationResult<IEnumerable<CastInfo>> ShowCastDialog(IEnumerable<ts_DataBasicCast> basicCasts, ts_DataActivity activity, Zeitraum period, bool multiSelect)
        {
            // Each CastInfo gets the zero-based position of its basic cast as last argument, e.g.
            // the third basic cast gets 2.
            var castInfos = basicCasts.Select((b, i) => new CastInfo(b.Person, b.Role, b.GroupPosition, i));
            // A missing activity type leaves only a space and the period in the caption, as a null
            // name concatenates as an empty string.
            return ShowCastDialog(castInfos, string.Format(Resources.CastViewService_CastDialog_Caption, activity.ActivityType?.Name + " " + period), multiSelect);
        }

        public OperationResult<IEnumerable<CastInfo>> ShowCastDialog(IEnumerable<CastInfo> castInfos, string caption, bool multiSelect)
        {
            var selected = ListSelectionDialog.Select(caption, castInfos, multiSelect);
            if (selected == null)
            {
                return OperationResult.Canceled<IEnumerable<CastInfo>>();
            }
            // Confirming with nothing selected is a failure with a message, kept apart from
            // closing the dialog, which is a cancel.
            if (selected.Count == 0)
            {
                return OperationResult.Failed<IEnumerable<CastInfo>>(Resources.CastViewService_NothingSelected);
            }
            return OperationResult.Succeeded<IEnumerable<CastInfo>>(selected);
        }

        public IEnumerable<ts_DataCast> ShowDeleteCastDialog(IEnumerable<ts_DataCast> casts, string caption)
        {
            return ListSelectionDialog.Select(caption, casts, true, true);
        }

        public void ShowDeleteCastMessages(IList<ICheckObjects> checkObjects)
        {
            // An empty list shows nothing; otherwise all messages go into one warning, one per
            // line.
            if (checkObjects.Count > 0)
            {
                m_messageService.ShowWarningTopMost(string.Join(System.Environment.NewLine, checkObjects.Select(c => c.Message)));
            }
        }

        public OperationResult<ts_DataRole> ShowRoleSelector(IEnumerable<ts_DataRole> roles)
        {
            var selected = ListSelectionDialog.Select(Resources.CastViewService_RoleSelector_Caption, roles, false);
            // Unlike ShowCastDialog, an empty selection here counts as canceled too; otherwise the
            // first selected role is returned.
            return selected == null || selected.Count == 0 ? OperationResult.Canceled<ts_DataRole>() : OperationResult.Succeeded(selected[0]);
        }

        public void OpenCastListDetailsDialog(IList<ts_DataCast> casts, ts_DataActivity activity, ts_DataPerson person)
        {
            // The selection is discarded; the dialog only shows the casts.
            ListSelectionDialog.Select(string.Format(Resources.CastViewService_CastDialog_Caption, person + ", " + activity), casts, false);
        }
    }
}
