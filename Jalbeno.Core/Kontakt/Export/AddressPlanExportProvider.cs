/*
 * Exports an address plan to a file. The profile's provider settings are read from XML to get the
 * plan id, and the plan is loaded by that id. The generator builds the document for all persons,
 * and the document output service saves it to the configured path and format. The value that Save
 * returns is passed back as the export result.
 */
using System;
using System.Linq;
using Jalbeno.Core.Documents;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Tools;
using Jalbeno.Kontakt.Addressplan;
using Jalbeno.Kontakt.Properties;

namespace Jalbeno.Kontakt.Export
{
    /// <summary>
    /// Writes the address list of the profile's address plan (AddressPlanExportSettings), all persons with the plan's
    /// columns, to the profile's file through the document output.
    /// </summary>
    public class AddressPlanExportProvider : IPersonDataExportProvider
    {
        private readonly AddressPlanGenerator m_planGenerator;
        private readonly IDocumentOutputService m_documentOutputService;

        public AddressPlanExportProvider(AddressPlanGenerator planGenerator, IDocumentOutputService documentOutputService)
        {
            m_planGenerator = planGenerator;
            m_documentOutputService = documentOutputService;
        }

        public string RunExport(ts_DataExportProfile exportProfile)
        {
            var settings = (AddressPlanExportSettings)ts_Serialization.DeserializeFromXmlString(typeof(AddressPlanExportSettings), exportProfile.ExportProviderSettings);
            // If the settings deserialize to null, the lookup is skipped. Both that case and an id
            // with no matching plan end in the exception below, which names the profile.
            var plan = settings == null ? null : ts_DataObject.Load<ts_DataAddressPlan>(null, "addressplanid = @p0", settings.AddressPlanId).FirstOrDefault();
            if (plan == null)
                throw new InvalidOperationException(string.Format(Resources.AddressPlanExportProvider_NoAddressPlan, exportProfile.Name));
            // A new PersonFilter gets no conditions here, so the generator is not limited to any
            // chosen persons.
            var document = m_planGenerator.CreateDocument(new PlanFilter { Plan = plan }, new PersonFilter());
            return m_documentOutputService.Save(document, settings.OutputPath, settings.Format);
        }
    }
}
