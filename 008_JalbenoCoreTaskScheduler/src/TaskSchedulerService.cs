/*
 * Wraps one Quartz scheduler, which the constructor creates and starts, behind a synchronous API.
 * Each public method builds or looks up job keys and blocks on the scheduler's async calls through
 * AsyncTools.RunSync. Tasks are stored as TaskRunner jobs whose data map carries the task object
 * and its settings, and TaskRunner reads these back each time the job fires.
 */
using System;
using System.Threading.Tasks;
using Common.Logging;
using Quartz;
using Quartz.Impl;
using Quartz.Impl.Matchers;
using Quartz.Logging;
using Jalbeno.Framework;

namespace Jalbeno.Core.TaskScheduler
{
	public class TaskSchedulerService : ITaskSchedulerService
	{
		private readonly ILog m_log;
	    private readonly IScheduler m_scheduler;

	    public TaskSchedulerService(ILog log)
		{
			m_log = log;
		    m_scheduler = AsyncTools.RunSync(CreateScheduler);
		}

        private async Task<IScheduler> CreateScheduler()
        {
			// Set before the factory call so that Quartz's internal logging goes to the no-op
			// provider.
			LogProvider.SetCurrentLogProvider(new NoOpLogProvider());
            IScheduler scheduler = await StdSchedulerFactory.GetDefaultScheduler().ConfigureAwait(false);
            await scheduler.Start().ConfigureAwait(false);
            return scheduler;
        }

	    /// <summary>
	    /// Drops every Quartz log message; the returned logger reports true for every call.
	    /// </summary>
	    private class NoOpLogProvider : ILogProvider
	    {
		    public Logger GetLogger(string name)
		    {
			    return (logLevel, messageFunc, exception, formatParameters) =>
			    {
				    return true;
			    };
		    }

		    public IDisposable OpenNestedContext(string message)
		    {
			    throw new NotImplementedException();
		    }

		    public IDisposable OpenMappedContext(string key, string value)
		    {
			    throw new NotImplementedException();
		    }
	    }

	    // We can't handover cancellation token here, assuming JalbenoServices shutdown, so
		// we don't care anymore wether we finish our job and data or not...
        public void ScheduleTask(string name, string group, ITask task, object taskSettings, DateTime start, int intervalMinutes)
        {
            JobBuilder jobBuilder = JobBuilder.Create<TaskRunner>();
            IJobDetail jobDetail = jobBuilder.WithIdentity(name, group)
                                             .Build();

            jobDetail.JobDataMap["Task"] = task;
            jobDetail.JobDataMap["TaskSettings"] = taskSettings;

            TriggerBuilder triggerBuilder = TriggerBuilder.Create()
                                                          .StartAt(DateTime.SpecifyKind(start, DateTimeKind.Local));
            // With zero or a negative interval, the trigger fires once at start; otherwise it
            // repeats without end, so an interval of 15 fires at start, start+15, start+30 and so
            // on.
            if (intervalMinutes > 0)
            {
                triggerBuilder = triggerBuilder.WithSimpleSchedule(b =>
                                                                   {
                                                                       b.RepeatForever()
                                                                        .WithIntervalInMinutes(intervalMinutes);
                                                                   });
            }
        
            ITrigger trigger = triggerBuilder.Build();

            // Blocks until Quartz has stored the job and trigger; the returned first fire time is
            // discarded.
            AsyncTools.RunSync(() => ScheduleJob(jobDetail, trigger));
        }

		public void DeleteTasks(string groupName)
		{
		    AsyncTools.RunSync(() => DeleteJobs(groupName));
		}

        public void Shutdown(Boolean waitForJobsToComplete)
		{
		    AsyncTools.RunSync(() => ShutDownScheduler(waitForJobsToComplete));
		}

        private async Task<Boolean> DeleteJobs(string group)
        {
            // Collects every job key in exactly that group, then removes those jobs in one call.
            var jobkeys = await m_scheduler.GetJobKeys(GroupMatcher<JobKey>.GroupEquals(group))
                                           .ConfigureAwait(false);

            return await m_scheduler.DeleteJobs(jobkeys)
                                    .ConfigureAwait(false);
        }
        private async Task ShutDownScheduler(Boolean waitForJobsToComplete)
        {
            // Returns early if the scheduler is already stopped, so repeated Shutdown calls are
            // harmless.
            if (m_scheduler.IsShutdown)
                return;

            await m_scheduler.Shutdown(waitForJobsToComplete);
        }

        private async Task<DateTimeOffset> ScheduleJob(IJobDetail jobDetail, ITrigger trigger)
        {
            return await m_scheduler.ScheduleJob(jobDetail, trigger).ConfigureAwait(false);
        }

        private async Task DeleteJob(JobKey jobKey)
        {
            await m_scheduler.DeleteJob(jobKey).ConfigureAwait(false);
        }

        public void DeleteTask(string name, string group)
		{
		    // Identifies the job by the same name and group that were passed to ScheduleTask.
		    JobKey jobKey = new JobKey(name, group);
		    AsyncTools.RunSync(() => DeleteJob(jobKey));
		}
    }
}
