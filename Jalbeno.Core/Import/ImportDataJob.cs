/*
 * Base for console jobs that run one data import: subclasses supply the argument names and the
 * controller, and the job declares a single required text argument carrying the settings name. The
 * job runner parses that argument, then Execute loads the named settings and runs the import,
 * logging its result.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using Jalbeno.Core.Jobs;
using Jalbeno.Framework.CommandLineParser.Arguments;

namespace Jalbeno.Core.Import
{
    /// <summary>
    /// A console job that runs the data import whose saved settings its argument names.
    /// </summary>
    public abstract class ImportDataJob : IJob
    {
        private readonly ILog m_log;

        protected ImportDataJob(ILog log)
        {
            m_log = log;
        }

        protected abstract char ImportArgumentShortName { get; }

        protected abstract string ImportArgumentLongName { get; }

        protected abstract string ImportArgumentLongNameAlias { get; }

        protected abstract IDataImportController DataImportController { get; }

        public abstract string Name { get; }

        public abstract string Description { get; }

        public IEnumerable<Argument> GetArguments()
        {
            // Required, so the runner starts the job only when this argument is on the command
            // line.
            var importArgument = new ValueArgument<string>(ImportArgumentShortName, ImportArgumentLongName, Description) { Optional = false };
            if (!string.IsNullOrEmpty(ImportArgumentLongNameAlias))
                importArgument.AddAlias(ImportArgumentLongNameAlias);
            return new[] { importArgument };
        }

        public void Execute(IEnumerable<Argument> parsedArguments)
        {
            var importArgument = parsedArguments.FirstOrDefault(a => a.LongName == ImportArgumentLongName) as ValueArgument<string>;
            // Null covers a missing argument or one that isn't a ValueArgument<string>; in either
            // case nothing runs.
            if (importArgument?.Parsed != true)
                return;

            var settings = DataImportController.LoadSettings(importArgument.Value);
            if (settings == null)
            {
                m_log.Error(string.Format("The import settings {0} were not found.", importArgument.Value));
                return;
            }
            // The log string the import returns is written at Info level.
            m_log.Info(DataImportController.RunImport(settings));
        }
    }
}
