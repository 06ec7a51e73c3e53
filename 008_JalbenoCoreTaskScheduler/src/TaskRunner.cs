/*
 * Quartz job that runs one ITask: it pulls the task and its settings from the merged job data map,
 * copies the run settings into a fresh context, configures the task if it accepts settings, then
 * awaits the task and logs the outcome.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Logging;
using Quartz;
using Jalbeno.Core.Commands;
using Jalbeno.Core.InversionOfControl;

namespace Jalbeno.Core.TaskScheduler
{
    internal class TaskRunner : IJob
	{
	    private readonly ILog m_log;

		/// <summary>
		/// Resolves the logger itself because the job is constructed without arguments.
		/// </summary>
		public TaskRunner()
		{
			m_log = Dependency.Resolve<ILog>();
		}

        public async Task Execute(IJobExecutionContext context)
        {
            JobKey jobKey = context.JobDetail.Key;
            JobDataMap commonJobDataMap = context.MergedJobDataMap;

            ITask task = (ITask)commonJobDataMap["Task"];

            m_log.Info($"Running task with name {jobKey.Name} and group {jobKey.Group} of type {task.GetType().Name} ...");

            TaskExecutionContext taskExecutionContext = new TaskExecutionContext();
            // Keys keep their "RunSettings." prefix, so an entry such as "RunSettings.Mode" is
            // stored under that full name.
            foreach (String key in commonJobDataMap.Keys.Where(k => k.StartsWith("RunSettings.")))
            {
                taskExecutionContext.DataMap[key] = commonJobDataMap[key];
            }

            Object taskSettings = commonJobDataMap["TaskSettings"];

	        try
	        {
	            if (task is IConfigurable<Object>)
	            {
	                m_log.Debug("Configuring task...");
	                ((IConfigurable<Object>)task).Configure(taskSettings);
	            }
	            m_log.Debug("Executing task...");
	            await task.Execute(taskExecutionContext);
	            m_log.Info("Task finished successful.");
	        }
	        catch (Exception ex)
	        {
                // Exceptions from configuring or running the task are only logged, so the
                // scheduler sees the run as completed; the data map lookups and cast above sit
                // outside this try.
                m_log.Error("Task terminated due an error.", ex);
            }
        }
	}
}
