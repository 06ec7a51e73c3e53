namespace Jalbeno.Core.Jobs
{
    public interface IJobRunnerService
    {
        void RunJobs(string[] args);
    }

    public class JobRunnerService : IJobRunnerService
    {
        public void RunJobs(string[] args)
        {
        }
    }
}
