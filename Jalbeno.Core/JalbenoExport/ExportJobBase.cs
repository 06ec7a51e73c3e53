/*
 * Base for console export jobs: subclasses declare their arguments and do the work in DoExport,
 * while Execute frames it with start and end log entries.
 */
using System.Collections.Generic;
using Common.Logging;
using Jalbeno.Core.Jobs;
using Jalbeno.Core.Settings;
using Jalbeno.Framework.CommandLineParser.Arguments;

namespace Jalbeno.Export
{
    /// <summary>
    /// A console job that runs an export named by its arguments.
    /// </summary>
    public abstract class ExportJobBase : IJob
    {
        private readonly ILog m_log;

        protected ExportJobBase(ILog log, ISettingsService settingsService)
        {
            m_log = log;
            SettingsService = settingsService;
        }

        protected ISettingsService SettingsService { get; }

        public abstract string Name { get; }

        public abstract string Description { get; }

        public abstract IEnumerable<Argument> GetArguments();

        public void Execute(IEnumerable<Argument> parsedArguments)
        {
            m_log.Info("Export " + Name + " started.");
            // If DoExport throws, the end entry is skipped and the exception goes to the caller;
            // the job runner logs it as a failed job.
            DoExport(parsedArguments);
            m_log.Info("Export " + Name + " ended.");
        }

        protected abstract void DoExport(IEnumerable<Argument> parsedArguments);
    }
}
