/*
 * Exposes the address data import as a console job. It gives the base import job the argument
 * names, the resource name and description, and the controller. The controller loads the named
 * settings and runs the import.
 */
using Common.Logging;
using Jalbeno.Core.Import;
using Jalbeno.Kontakt.Properties;

namespace Jalbeno.Kontakt.Import
{
    /// <summary>
    /// The console job "importjob": runs the address data import whose settings its argument names.
    /// </summary>
    public class ImportAddressDataJob : ImportDataJob
    {
        private readonly AddressDataImportController m_importController;

        public ImportAddressDataJob(AddressDataImportController importController, ILog log) : base(log)
        {
            m_importController = importController;
        }

        /// <summary>
        /// Only the long name importjob is given: the short name is a blank and the alias is null.
        /// </summary>
        protected override char ImportArgumentShortName => ' ';

        protected override string ImportArgumentLongName => "importjob";

        protected override string ImportArgumentLongNameAlias => null;

        public override string Name => Resources.ImportAddressDataJob_Name;

        public override string Description => Resources.ImportAddressDataJob_Description;

        protected override IDataImportController DataImportController => m_importController;
    }
}
