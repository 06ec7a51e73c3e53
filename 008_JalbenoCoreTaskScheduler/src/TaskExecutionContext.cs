/*
 * Holds a per-run key/value bag, which TaskRunner fills with the job's "RunSettings." entries
 * before executing a task.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Core.TaskScheduler
{
    internal class TaskExecutionContext : ITaskExecutionContext
    {
        public IDictionary<String, Object> DataMap { get; } = new Dictionary<String, Object>();
    }
}
