using System.Collections.Generic;
using System.Text;
using Jalbeno.Core.Import;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Kontakt.Properties;

namespace Jalbeno.Kontakt.Import
{
    /// <summary>
    /// Imports persons' address data from mapped files: each row is matched to a person by the mapped key field, the
    /// mapped address fields are set and the person is saved.
    /// </summary>
    public class AddressDataImporter : MappedFieldDataImporter<ts_DataPerson>
    {
        protected override IList<ts_DataPerson> GetDataRepository()
        {
            return ts_DataObject.Load<ts_DataPerson>(null);
        }

        protected override string ImportLogPhraseImportingData => Resources.AddressDataImporter_ImportLogPhraseImportingData;

        protected override string ImportLogPhraseDataNotFound => Resources.AddressDataImporter_ImportLogPhraseDataNotFound;

        protected override void SaveData(ts_DataPerson data, IDataImportSettings settings, StringBuilder logBuilder)
        {
            data.Save();
        }
    }
}
