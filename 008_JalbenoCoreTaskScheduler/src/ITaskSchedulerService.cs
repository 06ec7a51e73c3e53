using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Jalbeno.Core.TaskScheduler
{
    /// <summary>
    /// Runs tasks at a start time and then every given number of minutes.
    /// </summary>
    public interface ITaskSchedulerService
    {
        void ScheduleTask(string name, string group, ITask task, object taskSettings, DateTime start, int intervalMinutes);

        void DeleteTask(string name, string group);

        void DeleteTasks(string groupName);

        void Shutdown(bool waitForJobsToComplete);
    }

    public interface ITask
    {
        Task Execute(ITaskExecutionContext context);
    }

    public interface ITaskExecutionContext
    {
        IDictionary<string, object> DataMap { get; }
    }
}
