/*
 * Edits an existing person data export profile. GetAvailablePages loads the profile's settings
 * data and builds the settings pages that edit it, and SaveChanges writes that same settings data
 * back into the profile as XML and saves it. The settings object is cached in a field between
 * these calls, so GetAvailablePages has to run before SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Export;
using Jalbeno.DataClasses.FileTransfer;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Tools;
using Jalbeno.Kontakt.Export;
using InversionOfControl = Jalbeno.Core.InversionOfControl;

namespace Jalbeno.Contact.Forms.Export
{
    public class EditPersonDataExportProfileDialogController : IEditExportProfileController
    {
        private readonly IPersonDataExportManager m_exportManager;

        /// <summary>
        /// Shared by every page built in InitializePages; set by GetAvailablePages and read by
        /// SaveChanges.
        /// </summary>
        private PersonDataExportProfileSettingsData m_settingsData;

        public EditPersonDataExportProfileDialogController(IPersonDataExportManager exportManager)
        {
            m_exportManager = exportManager;
        }

        public IEnumerable<IExportProfileSettingsPage> GetAvailablePages(object profile)
        {
            var edp = (ts_DataExportProfile)profile;
            var exportInfo = m_exportManager.GetExportInfo(edp.ExportProvider);

            m_settingsData = m_exportManager.GetExportProfileSettingsData(edp);

            string[] settingPagesTypes = null;

            if (exportInfo.HasSettingsPages)
                settingPagesTypes = exportInfo.SettingsPagesTypeNames;

            return InitializePages(settingPagesTypes, m_settingsData);
        }

        /// <summary>
        /// Each type name is resolved with Type.GetType and instantiated through the dependency
        /// container, then handed the same settings object, so all pages edit one shared instance.
        /// ToList creates the pages once rather than on every enumeration.
        /// </summary>
        private IEnumerable<IExportProfileSettingsPage> InitializePages(IEnumerable<string> pageTypes, PersonDataExportProfileSettingsData profileData)
        {
            if (pageTypes == null)
                return new IExportProfileSettingsPage[0];

            return pageTypes
                .Select(Type.GetType)
                .Select(pageType =>
                        {
                            var page = (IPersonDataExportProfileSettingsPage)InversionOfControl.Dependency.Resolve(pageType);
                            page.ProfileData = profileData;

                            return page;
                        })
                .ToList();
        }

        public string GetExportName(object profile)
        {
            return ((ts_DataExportProfile)profile).Name;
        }

        public string GetProviderName(object profile)
        {
            return ((ts_DataExportProfile)profile).ExportProvider;
        }

        public void RejectChanges(object profile)
        {
        }

        public void SaveChanges(object profile)
        {
            var edp = (ts_DataExportProfile)profile;

            // Only non-null sections are serialized; a null section leaves the profile's stored
            // XML as it was. The provider settings are serialized with an explicit type taken from
            // the export info's SettingsTypeName.
            if (m_settingsData.ExportProviderSettings != null)
                edp.ExportProviderSettings = ts_Serialization.SerializeToXmlString(Type.GetType(m_settingsData.ExportInfo.SettingsTypeName), m_settingsData.ExportProviderSettings);

            if (m_settingsData.AreaSettings != null)
                edp.ExportAreaProviderSettings = ts_Serialization.SerializeToXmlString(m_settingsData.AreaSettings);

            if (m_settingsData.TransferSettings != null)
                edp.TransferSettings = ts_Serialization.SerializeToXmlString(m_settingsData.TransferSettings);

            if (m_settingsData.ZipSettings != null)
                edp.ZipSettings = ts_Serialization.SerializeToXmlString(m_settingsData.ZipSettings);

            edp.Save();

        }
    }
}
