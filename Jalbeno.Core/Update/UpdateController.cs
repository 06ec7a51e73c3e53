using System;

namespace Jalbeno.Update.Core
{
    public class UpdateControllerConfig
    {
        public string UpdateUrl { get; set; }
    }

    /// <summary>
    /// Brings the program's files up to the version the update service offers.
    /// </summary>
    public class UpdateController
    {
        private readonly UpdateControllerConfig m_config;

        private UpdateController(UpdateControllerConfig config)
        {
            m_config = config;
        }

        public bool UseAssemblyVersion { get; set; }

        public int LogLevel { get; set; }

        public static UpdateController Create(UpdateControllerConfig config)
        {
            return new UpdateController(config);
        }

        public void DoUpdate()
        {
            throw new NotSupportedException(string.Format("No update service is reachable at {0}.", m_config.UpdateUrl));
        }
    }
}
