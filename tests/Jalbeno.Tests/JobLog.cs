/*
 * While an instance lives, it replaces the global Common.Logging adapter with a capturing one and
 * restores the earlier adapter on Dispose. RunJobs clears the capture, runs the resolved job
 * runner with the given arguments and returns each event's message with any exception message
 * appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using Common.Logging.Simple;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Jobs;

namespace Jalbeno.Tests
{
    /// <summary>
    /// Captures the log while it lives; RunJobs runs the program's job runner and gives what it logged.
    /// </summary>
    public sealed class JobLog : IDisposable
    {
        /// <summary>
        /// Read during construction, before the constructor body swaps adapters.
        /// </summary>
        private readonly ILoggerFactoryAdapter m_previousAdapter = LogManager.Adapter;
        private readonly CapturingLoggerFactoryAdapter m_log = new CapturingLoggerFactoryAdapter();

        public JobLog()
        {
            LogManager.Adapter = m_log;
        }

        public List<string> RunJobs(params string[] args)
        {
            m_log.Clear();
            Dependency.Resolve<IJobRunnerService>().RunJobs(args);
            return m_log.LoggerEvents.Select(e => e.RenderedMessage + " " + e.Exception?.Message).ToList();
        }

        public void Dispose()
        {
            LogManager.Adapter = m_previousAdapter;
        }
    }
}
