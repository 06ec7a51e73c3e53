/*
 * Defines the command-line job contract and the runner that drives it. RunJobs first loads the
 * modules if none has started, then resolves every registered IJob, parses the command line once
 * per job against that job's own arguments, and executes each job whose required arguments were
 * all found. Meanwhile it collects every name any job or the program's start accepts, and after
 * the jobs ran it logs each switch on the command line that none of them knows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using Jalbeno.Core.License;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.CommandLineParser.Arguments;
using Jalbeno.Framework.Composite.Modularity;
using Unity;

namespace Jalbeno.Core.Jobs
{
    /// <summary>
    /// A job run from the command line; it runs when its required arguments are given.
    /// </summary>
    public interface IJob
    {
        string Name { get; }

        string Description { get; }

        IEnumerable<Argument> GetArguments();

        void Execute(IEnumerable<Argument> parsedArguments);
    }

    public interface IJobRunnerService
    {
        void RunJobs(string[] args);
    }

    /// <summary>
    /// Runs, in console mode, every registered job whose required arguments the command line names. The modules of
    /// the licensed products are loaded first, unless already loaded; an argument that neither a job nor the
    /// program's start knows is logged.
    /// </summary>
    public class JobRunnerService : IJobRunnerService
    {
        /// <summary>
        /// Names the program's start reads itself; listing them keeps them from being reported as
        /// unknown though no job declares them.
        /// </summary>
        private static readonly string[] s_programArguments = { "u", "username", "p", "password", "profile", "server", "database", "sspi", "noConsole", "noUpdateCheck" };

        private readonly IUnityContainer m_container;
        private readonly ILicenseManager m_licenseManager;
        private readonly ILog m_log;

        public JobRunnerService(IUnityContainer container, ILicenseManager licenseManager, ILog log)
        {
            m_container = container;
            m_licenseManager = licenseManager;
            m_log = log;
        }

        public void RunJobs(string[] args)
        {
            // Modules load only if every one is still NotStarted; if any has started, loading is
            // skipped.
            if (m_container.Resolve<IModuleCatalog>().Modules.All(m => m.State == ModuleState.NotStarted))
            {
                ts_evt.InitializeModules(m_licenseManager.GetUserLicensedProducts());
            }

            var jobs = m_container.ResolveAll<IJob>().ToList();
            // Compared ignoring case, matching the parser's IgnoreCase.
            var known = new HashSet<string>(s_programArguments, StringComparer.OrdinalIgnoreCase);
            foreach (var job in jobs)
            {
                var arguments = job.GetArguments().ToList();
                foreach (var argument in arguments)
                {
                    known.Add(argument.LongName);
                    known.UnionWith(argument.Aliases);
                    // A space as short name means the argument has none.
                    if (argument.ShortName != ' ')
                    {
                        known.Add(argument.ShortName.ToString());
                    }
                }
                // A fresh parser per job; IgnoreUnknownArguments lets it skip the other jobs' and
                // the program's arguments, and the equal-sign syntax accepts forms such as
                // --import=Daily.
                var parser = new Framework.CommandLineParser.CommandLineParser
                {
                    AcceptEqualSignSyntaxForValueArguments = true,
                    IgnoreCase = true,
                    IgnoreUnknownArguments = true
                };
                parser.Arguments.AddRange(arguments);
                try
                {
                    parser.ParseCommandLine(args);
                }
                catch (Exception exception)
                {
                    // The job's names were already added to the known set, so its arguments are
                    // not reported as unknown as well.
                    m_log.Error($"The arguments of the job {job.Name} could not be read.", exception);
                    continue;
                }
                var required = arguments.Where(a => !a.Optional).ToList();
                // A job with no required argument never runs, since nothing on the command line
                // selects it.
                if (required.Count == 0 || required.Any(a => !a.Parsed))
                {
                    continue;
                }
                m_log.Info($"Running job {job.Name} ...");
                try
                {
                    job.Execute(arguments);
                    m_log.Info($"Job {job.Name} finished.");
                }
                catch (Exception exception)
                {
                    // A failed job is logged and the remaining jobs still run.
                    m_log.Error($"Job {job.Name} failed.", exception);
                }
            }

            // Only words starting with - or / are names; the prefix and any =value are cut off,
            // e.g. --Server=db1 gives Server, which matches server.
            foreach (var name in args.Where(a => a.StartsWith("-") || a.StartsWith("/")).Select(a => a.TrimStart('-', '/').Split('=')[0]))
            {
                if (!known.Contains(name))
                {
                    m_log.Error($"Unknown job or argument: {name}");
                }
            }
        }
    }
}
