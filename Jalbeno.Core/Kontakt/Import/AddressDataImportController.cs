using Jalbeno.Core.Import;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Kontakt.Import
{
    /// <summary>
    /// Address data imports: their settings (MappedFieldDataImportSettings) are saved as XML in the global setting of
    /// their name in the section "AddressDataImport".
    /// </summary>
    public class AddressDataImportController : IDataImportController
    {
        public const string SettingsSection = "AddressDataImport";

        private readonly AddressDataImporter m_importer;

        public AddressDataImportController(AddressDataImporter importer)
        {
            m_importer = importer;
        }

        public IDataImportSettings LoadSettings(string name)
        {
            return (MappedFieldDataImportSettings)ts_Serialization.DeserializeFromXmlString(typeof(MappedFieldDataImportSettings), ts_DataSetting_C.GetGlobalSetting<string>(SettingsSection, name));
        }

        public string RunImport(IDataImportSettings settings)
        {
            return m_importer.Import((MappedFieldDataImportSettings)settings);
        }
    }
}
