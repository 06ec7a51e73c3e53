namespace Jalbeno.Core.SystemChecks
{
    public interface ISystemCheckService
    {
        void RunChecks();
    }

    public class SystemCheckService : ISystemCheckService
    {
        public void RunChecks()
        {
        }
    }
}
