/*
 * Runs one named person data export from the command line. It declares a required value argument,
 * personexportjob, and finds the export profile whose name matches the value. It hands that
 * profile to the export manager and logs the file the manager returns, or logs an error when no
 * profile matches. The log and the settings service are also passed to the base class, which calls
 * DoExport with the parsed arguments.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Export;
using Jalbeno.Export;
using Jalbeno.Framework.CommandLineParser.Arguments;
using Jalbeno.Framework.Extensions;
using Jalbeno.Kontakt.Properties;

namespace Jalbeno.Kontakt.Export
{
    /// <summary>
    /// The console job "personexportjob": runs the person data export profile its argument names.
    /// </summary>
    public class PersonDataExportJob : ExportJobBase
    {
        private readonly ILog m_log;
        private readonly IPersonDataExportManager m_exportManager;

        public PersonDataExportJob(ILog log, ISettingsService settingsService, IPersonDataExportManager exportManager) : base(log, settingsService)
        {
            m_log = log;
            m_exportManager = exportManager;
        }

        public override string Name => Resources.PersonDataExportJob_Name;

        public override string Description => Resources.PersonDataExportJob_Description;

        public override IEnumerable<Argument> GetArguments()
        {
            // The argument is required, and DoExport looks it up by this long name.
            return new[] { new ValueArgument<string>(' ', "personexportjob", Resources.PersonDataExportJob_GetArguments) { Optional = false } };
        }

        protected override void DoExport(IEnumerable<Argument> parsedArguments)
        {
            var exportArgument = parsedArguments.FirstOrDefault(a => a.LongName == "personexportjob") as ValueArgument<string>;
            // If the argument is missing or was not parsed, the job ends without a log entry.
            if (exportArgument?.Parsed != true)
                return;

            // All profiles are loaded, and the first one whose name EqualsAnyIC the argument value
            // is taken.
            var exportProfile = ts_DataObject.Load<ts_DataExportProfile>(null).FirstOrDefault(p => p.Name.EqualsAnyIC(exportArgument.Value));
            if (exportProfile == null)
            {
                m_log.Error(string.Format(Resources.PersonDataExportJob_ExportNotFound, exportArgument.Value));
                return;
            }
            // An exception thrown while exporting is not caught here and leaves this method.
            m_log.Info(string.Format(Resources.PersonDataExportJob_Exported, m_exportManager.RunExport(exportProfile)));
        }
    }
}
