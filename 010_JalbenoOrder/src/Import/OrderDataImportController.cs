/*
 * Loads and saves order data import settings by name through XmlSerializer. It runs an import by
 * passing the given settings to the injected importer.
 */
using System.IO;
using System.Xml.Serialization;
using Jalbeno.Core.Import;
using Jalbeno.DataClasses;

namespace Jalbeno.Order.Import
{
    /// <summary>
    /// Order data imports: their settings are saved as XML in the global setting of their name in the section
    /// "OrderDataImport".
    /// </summary>
    public class OrderDataImportController : IDataImportController
    {
        public const string SettingsSection = "OrderDataImport";

        private readonly OrderDataImporter m_importer;

        public OrderDataImportController(OrderDataImporter importer)
        {
            m_importer = importer;
        }

        public IDataImportSettings LoadSettings(string name)
        {
            var xml = ts_DataSetting_C.GetGlobalSetting<string>(SettingsSection, name);
            // A missing setting yields null rather than default settings. A stored string that is
            // not valid XML for these settings makes Deserialize throw.
            return xml == null ? null : (OrderDataImportSettings)new XmlSerializer(typeof(OrderDataImportSettings)).Deserialize(new StringReader(xml));
        }

        public void SaveSettings(string name, OrderDataImportSettings settings)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(OrderDataImportSettings)).Serialize(writer, settings);
            ts_DataSetting_C.SetGlobalSetting(SettingsSection, name, writer.ToString());
        }

        public string RunImport(IDataImportSettings settings)
        {
            // The cast throws InvalidCastException unless the settings passed are
            // MappedFieldDataImportSettings or derive from it.
            return m_importer.Import((MappedFieldDataImportSettings)settings);
        }
    }
}
