/*
 * Shows a person status record in a property dialog and saves it once the user confirms. Failed
 * saves are reported as warnings through the message service instead of being thrown.
 */
using System.Collections.Generic;
using Jalbeno.Core;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Contact.Forms.Properties;
using Jalbeno.Framework.Forms;
using System.Windows.Forms;

namespace Jalbeno.Contact.Forms.Services;

public class PersStatusViewService : IPersStatusViewService
{
    private readonly IPersStateService m_persStateService;
    private readonly IMessageService m_messageService;

    public PersStatusViewService(IMessageService messageService)
    {
        m_messageService = messageService;
    }

    public bool OpenPersStatusDetailsDialog(ts_DataPersStatus persStatus, IWin32Window owner = null)
    {
        // The dialog title is the person's string form, or null when Person is null.
        using (var dialog = new frmProperties(persStatus) { Text = persStatus.Person?.ToString() })
        {
            // The && short-circuits, so a cancelled dialog returns false without saving.
            return dialog.ShowDialog(owner) == DialogResult.OK && SaveChanges(persStatus);
        }
    }

    #region Hilfsmethoden
        /// <summary>
        /// Keeps saving the remaining entries after a failure, then shows a single generic warning
        /// and returns false if any entry failed.
        /// </summary>
        private bool SaveChanges(IEnumerable<ts_DataPersStatus> persStatusList)
        {
            var partialComplete = false;
            foreach (ts_DataPersStatus entry in persStatusList)
            {
                if (!entry.Save(out _))
                    partialComplete = true;
            }

            if (partialComplete)
                m_messageService.ShowWarning(Resources.PersStatusViewService_SaveChanges_PartialComplete);

            return !partialComplete;
        }

        private bool SaveChanges(ts_DataPersStatus persStatus)
        {
            // For a single record, the warning shows the error message that Save returned.
            if (!persStatus.Save(out string errMessage))
            {
                m_messageService.ShowWarning(errMessage);
                return false;
            }
            return true;
        }
        #endregion
}
